using System;
using CyraNia.Environment;
using CyraNia.Environment.LicenseManager;
using LicenseMessage = global::LicenseManager.LicenseMessage;

namespace CyraNia.LicenseDeployment
{
    /// <summary>
    /// Registers a server's licence with the licence server (ISR): the licence text and this
    /// machine's registration code go to the server, and Status gives its answer.
    /// </summary>
    public class Core
    {
        /// <summary>
        /// Status delegate: whether the licence server registered the licence.
        /// </summary>
        public delegate void StatusDelegate(bool Status);

        /// <summary>
        /// Raised when the licence server has answered (on the client's thread).
        /// </summary>
        public event StatusDelegate Status;

        /// <summary>
        /// Asks the licence server to register the given licence text for this machine.
        /// </summary>
        public void RegisterServer(string License)
        {
            ClientSecurity machine = new ClientSecurity(this);
            machine.UpdateKeyCode();
            ClientSecurity license = new ClientSecurity(this);
            license.GetInformation(License);
            if (!license.LicensePresent)
            {
                // Not a licence text: there is nothing to register.
                OnStatus(false);
                return;
            }

            LicenseMessage message = new LicenseMessage();
            message.P = license.LicensedProducts;
            message.C = license.Company;
            message.M = System.Environment.MachineName;
            message.CK = machine.CPUKeyCode;
            message.RK = license.RegKey;
            message.E = license.ReadedLicense;
            try
            {
                LicenseManagerClient client = new LicenseManagerClient();
                client.ISRCompleted += delegate (object sender, ISRCompletedEventArgs e)
                {
                    // Only the server's answer true registers the licence.
                    OnStatus(e.Error == null && e.Result != null && e.Result.R is bool && (bool)e.Result.R);
                };
                client.ISRAsync(message);
            }
            catch
            {
                OnStatus(false);
            }
        }

        void OnStatus(bool Registered)
        {
            if (Status != null)
                Status(Registered);
        }
    }
}
