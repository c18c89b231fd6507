namespace CyraNia.Environment
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Reflection;
    using CyraNia.Environment.Asp;
    using CyraNia.Environment.LicenseManager;
    using LicenseMessage = global::LicenseManager.LicenseMessage;

    /// <summary>
    /// Licence of the running application. It reads the licence text (a saved licence key, or the
    /// machine's licence file) into LicenseInstance, and asks the licence server, through
    /// LicenseManagerClient (its endpoint is the application's configuration), whether the licence
    /// holds: only the server's answer grants products and sets LicenseInstance.LicensePresent.
    /// </summary>
    public class ApplicationSecurity
    {
        /// <summary>
        /// Activation completed delegate.
        /// </summary>
        public delegate void ActivationCompletedDelegate(object sender, bool Status, string Message);

        /// <summary>
        /// Raised when the licence server has answered an activation request.
        /// </summary>
        public event ActivationCompletedDelegate ActivationCompleted;

        /// <summary>
        /// Raised when the licence server has answered a deactivation request (the licence manager's).
        /// </summary>
        public event ActivationCompletedDelegate DeactivationCompleted;

        /// <summary>
        /// Error occurred delegate: the message and stack trace of what failed.
        /// </summary>
        public delegate void ErrorOccurredDelegate(string ExceptionRaised, string ExceptionStackTrace);

        /// <summary>
        /// Raised when the licence server could not be asked.
        /// </summary>
        public event ErrorOccurredDelegate ErrorOccurred;

        /// <summary>
        /// Licence sources a licence provider may consult besides the licence server.
        /// </summary>
        public static bool EnableEnvironmentLicensing;
        public static bool EnableScriptLicensing;
        public static bool EnableAssemblyLicensing;
        public static bool EnableWebLicensing;

        /// <summary>
        /// Licence file of the machine (RegistrationDialog of the WPF resources writes it there too).
        /// </summary>
        static readonly string m_LicenseFile = System.Environment.SystemDirectory + "\\CyraNia\\ICReg2005.lst";

        ClientSecurity m_ClientSecurity;
        string m_LicenseKey;
        string m_CPUKeyCode;
        string[] m_Products = new string[0];
        bool m_Licensed;

        /// <summary>
        /// Licence read from the machine's licence file.
        /// </summary>
        public ApplicationSecurity()
            : this((object)null, null)
        {
        }

        /// <summary>
        /// Licence of the given assembly, read from the machine's licence file (one licence covers every assembly).
        /// </summary>
        /// <param name="AssemblyName">Full name of the licensed assembly.</param>
        public ApplicationSecurity(string AssemblyName)
            : this((object)null, null)
        {
        }

        /// <summary>
        /// Licence of an ASP.NET control, read from the machine's licence file.
        /// </summary>
        public ApplicationSecurity(IAspLicenseContext Context)
            : this((object)null, null)
        {
        }

        /// <summary>
        /// Licence of a component.
        /// </summary>
        /// <param name="Request">The licensed component.</param>
        /// <param name="LicenseKey">Saved licence text; null reads the machine's licence file.</param>
        public ApplicationSecurity(object Request, string LicenseKey)
        {
            // Registration code of this machine.
            ClientSecurity machine = new ClientSecurity(this);
            machine.UpdateKeyCode();
            m_CPUKeyCode = machine.CPUKeyCode;
            LicenseInstance.SetCPUKey(m_CPUKeyCode);

            m_LicenseKey = LicenseKey;
            ReadLicense();
        }

        /// <summary>
        /// Licence text as read.
        /// </summary>
        public string ReadedLicense
        {
            get { return m_ClientSecurity.ReadedLicense; }
        }

        /// <summary>
        /// Registration key of the licence.
        /// </summary>
        public string RegKey
        {
            get { return m_ClientSecurity.RegKey; }
        }

        /// <summary>
        /// Registration code of this machine.
        /// </summary>
        public string CPUKeyCode
        {
            get { return m_CPUKeyCode; }
        }

        /// <summary>
        /// Products the licence server has granted; empty until it has.
        /// </summary>
        public string[] Products
        {
            get { return m_Products; }
        }

        /// <summary>
        /// Whether a licence text was read.
        /// </summary>
        public bool StartStatus
        {
            get { return m_ClientSecurity.LicensePresent; }
        }

        /// <summary>
        /// Whether the licence lists the demonstration product only.
        /// </summary>
        public bool IsDemoProduct
        {
            get { return m_ClientSecurity.IsDemoProduct; }
        }

        /// <summary>
        /// Whether the licence file was issued to another machine.
        /// </summary>
        public bool LockedByFile
        {
            get { return StartStatus && m_ClientSecurity.RegKey != m_CPUKeyCode; }
        }

        /// <summary>
        /// Whether the licence's subscription has run out.
        /// </summary>
        public bool LockedBySub
        {
            get { return StartStatus && m_ClientSecurity.ExpDate < DateTime.Now; }
        }

        /// <summary>
        /// Licence text the licence server has granted; null until it has.
        /// </summary>
        public string Licensed
        {
            get { return m_Licensed ? ReadedLicense : null; }
        }

        /// <summary>
        /// Whether the licence server has granted a full (not demonstration) licence.
        /// </summary>
        public bool HasValidApplication
        {
            get { return m_Licensed && !IsDemoProduct; }
        }

        /// <summary>
        /// Value a licence provider gives a component that runs in demonstration mode.
        /// </summary>
        public string GetDemoLicense()
        {
            return m_ClientSecurity.GetDemoLicenseValue();
        }

        /// <summary>
        /// Reads the machine's licence file again.
        /// </summary>
        public void RefreshLicense()
        {
            m_LicenseKey = null;
            ReadLicense();
        }

        /// <summary>
        /// Asks the licence server whether the licence holds, and applies its answer.
        /// </summary>
        public void VerifyLicense()
        {
            LicenseMessage answer = null;
            try
            {
                answer = new LicenseManagerClient().VEL(CreateMessage());
            }
            catch (Exception ex)
            {
                // No licence server: the licence does not hold.
                if (ErrorOccurred != null)
                    ErrorOccurred(ex.Message, ex.StackTrace);
            }
            m_Licensed = IsGranted(answer);
            ApplyGrant();
        }

        /// <summary>
        /// Asks the licence server to activate the licence of this machine; ActivationCompleted
        /// gives its answer, on the caller's thread (the dialog's) whichever thread the client
        /// completes on.
        /// </summary>
        public void ActivateLicense()
        {
            AsyncOperation operation = AsyncOperationManager.CreateOperation(null);
            try
            {
                LicenseManagerClient client = new LicenseManagerClient();
                client.VALCompleted += delegate (object sender, VALCompletedEventArgs e)
                {
                    operation.PostOperationCompleted(delegate { OnActivation(e); }, null);
                };
                client.VALAsync(CreateMessage());
            }
            catch (Exception ex)
            {
                OnActivationCompleted(false, ex.Message);
            }
        }

        /// <summary>
        /// Asks the licence server to release the licence of this machine; DeactivationCompleted
        /// gives its answer, on the caller's thread.
        /// </summary>
        public void DeactivateLicense()
        {
            AsyncOperation operation = AsyncOperationManager.CreateOperation(null);
            try
            {
                LicenseManagerClient client = new LicenseManagerClient();
                client.UVALCompleted += delegate (object sender, UVALCompletedEventArgs e)
                {
                    operation.PostOperationCompleted(delegate { OnDeactivation(e); }, null);
                };
                client.UVALAsync(CreateMessage());
            }
            catch (Exception ex)
            {
                OnDeactivationCompleted(false, ex.Message);
            }
        }

        /// <summary>
        /// Compares a client's licence with the main licence, property by property.
        /// </summary>
        public static LicenseResult ObjectEquals(ClientSecurity Client, ClientSecurity Main)
        {
            foreach (PropertyInfo property in typeof(ClientSecurity).GetProperties())
            {
                object a = property.GetValue(Client, null);
                object b = property.GetValue(Main, null);
                bool equal = (a is IEnumerable<string> && b is IEnumerable<string>)
                    ? string.Join(",", (IEnumerable<string>)a) == string.Join(",", (IEnumerable<string>)b)
                    : object.Equals(a, b);
                if (!equal)
                    return new LicenseResult { Status = false, ErrorDescription = "The client license differs in " + property.Name + "." };
            }
            return new LicenseResult { Status = true, ErrorDescription = string.Empty };
        }

        /// <summary>
        /// Reads the licence text into ClientSecurity, and its products, company, e-mail and
        /// registration date into LicenseInstance.
        /// </summary>
        void ReadLicense()
        {
            string text = m_LicenseKey;
            if (text == null && File.Exists(m_LicenseFile))
                text = File.ReadAllText(m_LicenseFile);

            m_ClientSecurity = new ClientSecurity(this);
            if (text != null)
                m_ClientSecurity.GetInformation(text);

            if (m_ClientSecurity.LicensePresent)
            {
                LicenseInstance.SetProducts(m_ClientSecurity.Products);
                LicenseInstance.SetCompany(m_ClientSecurity.Company);
                LicenseInstance.SetEMail(m_ClientSecurity.EMail);
                LicenseInstance.SetRegDate(m_ClientSecurity.RegDate);
            }
        }

        /// <summary>
        /// Products and LicenseInstance.LicensePresent follow the licence server's answer.
        /// </summary>
        void ApplyGrant()
        {
            m_Products = (m_Licensed && m_ClientSecurity.Products != null) ? m_ClientSecurity.Products.ToArray() : new string[0];
            LicenseInstance.SetPresent(m_Licensed);
        }

        /// <summary>
        /// Licence request for the licence server.
        /// </summary>
        LicenseMessage CreateMessage()
        {
            LicenseMessage message = new LicenseMessage();
            message.P = m_ClientSecurity.LicensedProducts;
            message.C = m_ClientSecurity.Company;
            message.M = System.Environment.MachineName;
            message.CK = m_CPUKeyCode;
            message.RK = m_ClientSecurity.RegKey;
            message.E = m_ClientSecurity.ReadedLicense;
            return message;
        }

        /// <summary>
        /// The server grants a licence by answering true.
        /// </summary>
        static bool IsGranted(LicenseMessage Answer)
        {
            return Answer != null && Answer.R is bool && (bool)Answer.R;
        }

        void OnActivation(VALCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                OnActivationCompleted(false, e.Error.Message);
                return;
            }
            LicenseMessage answer = e.Result;
            m_Licensed = IsGranted(answer) && !string.IsNullOrEmpty(answer.E);
            if (m_Licensed)
            {
                // The granted licence text becomes this machine's licence file.
                Directory.CreateDirectory(Path.GetDirectoryName(m_LicenseFile));
                File.WriteAllText(m_LicenseFile, answer.E);
                RefreshLicense();
            }
            ApplyGrant();
            OnActivationCompleted(m_Licensed, answer != null ? answer.ED : null);
        }

        void OnDeactivation(UVALCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                OnDeactivationCompleted(false, e.Error.Message);
                return;
            }
            LicenseMessage answer = e.Result;
            bool released = IsGranted(answer);
            if (released)
            {
                // The released licence no longer stands on this machine.
                if (File.Exists(m_LicenseFile))
                    File.Delete(m_LicenseFile);
                m_Licensed = false;
                RefreshLicense();
                ApplyGrant();
            }
            OnDeactivationCompleted(released, answer != null ? answer.ED : null);
        }

        void OnDeactivationCompleted(bool Status, string Message)
        {
            if (DeactivationCompleted != null)
                DeactivationCompleted(this, Status, Message);
        }

        void OnActivationCompleted(bool Status, string Message)
        {
            if (ActivationCompleted != null)
                ActivationCompleted(this, Status, Message);
        }
    }
}
