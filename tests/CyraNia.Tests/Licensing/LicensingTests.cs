using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CyraNia.Environment;
using CyraNia.Environment.Dialogs.Win32;
using CyraNia.LicenseConnection;
using Xunit;

namespace CyraNia.Tests.Licensing
{
    /// <summary>
    /// Licensing through the product's own code, on the unlicensed path: the licence server is the
    /// stand-in of stubs/LicenseServer (App.config points the licence client at it), which refuses
    /// every licence. The dialogs admit requests from product assemblies only, so a component's
    /// ApplicationSecurity is the requester, as the licence providers pass their component.
    /// </summary>
    public class LicensingTests : IClassFixture<LicensingTests.ServerFixture>
    {
        /// <summary>
        /// The licence server stand-in, on this machine for the tests of this class.
        /// </summary>
        public sealed class ServerFixture : IDisposable
        {
            readonly LicenseServer.LicenseServer server = new LicenseServer.LicenseServer(LicenseServer.LicenseServer.ServiceAddress, LicenseServer.LicenseServer.ConnectionPort);

            public void Dispose()
            {
                server.Dispose();
            }
        }

        const string Licence = "CyraNia licence\r\n{\r\nProducts:ImgAnnotations,ImgThumbnails\r\nCompany:Example Imaging Ltd\r\n"
            + "EMail:licence@example.com\r\nKey:0000-1111-2222\r\nRegistration:2020-01-02\r\nExpiration:2030-03-04\r\n"
            + "ServiceUrl:http://127.0.0.1:47331/LicenseManager\r\nServerRuntimes:2\r\n}";

        [Fact]
        public void UnlicensedComponentStartShowsTheRunTimeNagWithItsCountdownAndCarriesOn()
        {
            // A component's licence provider: no licence on this machine, so no product is granted.
            ApplicationSecurity security = new ApplicationSecurity(this, null);
            Assert.False(security.StartStatus);
            Assert.DoesNotContain("ImgAnnotations", security.Products);

            RunTimeRegistrationDialog nag = new RunTimeRegistrationDialog(security) { IsMethodCall = true };
            Button ok = (Button)nag.Controls.Find("OKButton", true)[0];
            List<string> countdown = new List<string>();
            bool closedEarly = true;
            System.Windows.Forms.Timer watch = new System.Windows.Forms.Timer { Interval = 100 };
            watch.Tick += delegate
            {
                if (!nag.Visible) return;
                string seconds = new string(ok.Text.Where(char.IsDigit).ToArray());
                if (seconds.Length > 0 && !countdown.Contains(seconds)) countdown.Add(seconds);
                if (countdown.Count == 1 && closedEarly)
                {
                    // Closing during the countdown is cancelled.
                    nag.Close();
                    closedEarly = !nag.Visible;
                }
                if (ok.Enabled) { watch.Stop(); ok.PerformClick(); }
            };
            watch.Start();
            DateTime shown = DateTime.Now;
            DialogResult result = nag.ShowDialog();

            Assert.Equal(DialogResult.OK, result);
            Assert.False(closedEarly);
            Assert.Equal(new[] { "5", "4", "3", "2", "1" }, countdown.Take(5));
            Assert.True(DateTime.Now - shown >= TimeSpan.FromSeconds(4));
            Assert.True(LicenseInstance.RegDialogVisibility);
            Assert.False(LicenseInstance.LicensePresent);
        }

        [Fact]
        public void TheLicenceClassesRefuseARequestFromOutsideTheProduct()
        {
            Assert.Throws<Exception>(() => new RunTimeRegistrationDialog(this));
            Assert.Throws<Exception>(() => new RegistrationDialog(this));
            Assert.Throws<Exception>(() => new LicenseErrorDialog(this));
            Assert.Throws<Exception>(() => new ClientSecurity(this));
            Assert.Throws<Exception>(() => new SLSecurityReader());
        }

        [Fact]
        public void RegisteringGoesToTheLicenseServerWhichRefusesAndTheRefusalIsShown()
        {
            Form[] earlier = Application.OpenForms.Cast<Form>().ToArray();
            ApplicationSecurity security = new ApplicationSecurity(this, null);
            RegistrationDialog dialog = new RegistrationDialog(security) { Registration = security };
            bool? activated = null;
            string message = null;
            security.ActivationCompleted += delegate (object sender, bool status, string text) { activated = status; message = text; };
            string shownCaption = null, shownCode = null;
            Button activate = (Button)dialog.Controls.Find("btnActivate", true)[0];
            System.Windows.Forms.Timer watch = new System.Windows.Forms.Timer { Interval = 100 };
            int ticks = 0;
            watch.Tick += delegate
            {
                if (!dialog.Visible) return;
                if (ticks++ == 0)
                {
                    shownCode = dialog.RegistrationCode;
                    activate.PerformClick();
                    return;
                }
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != dialog && f.Visible && !earlier.Contains(f));
                if (box != null)
                {
                    shownCaption = box.Text;
                    box.Close();
                }
                if (shownCaption != null || ticks > 300)
                {
                    watch.Stop();
                    ((Button)dialog.Controls.Find("btnCancel", true)[0]).PerformClick();
                }
            };
            watch.Start();
            dialog.ShowDialog();

            Assert.Equal(security.CPUKeyCode, shownCode);
            Assert.False(activated);
            Assert.StartsWith("Not licensed", message);
            Assert.Equal("License Management", shownCaption);
            Assert.Empty(security.Products);
            Assert.False(LicenseInstance.LicensePresent);
        }

        [Fact]
        public void ReadingALicenceTextFillsLicenseInstanceButTheServerGrantsNothing()
        {
            ApplicationSecurity security = new ApplicationSecurity(this, Licence);

            Assert.True(security.StartStatus);
            Assert.Equal(Licence, security.ReadedLicense);
            Assert.Equal("0000-1111-2222", security.RegKey);
            Assert.Equal(new[] { "ImgAnnotations", "ImgThumbnails" }, LicenseInstance.Products);
            Assert.Equal("Example Imaging Ltd", LicenseInstance.Company);
            Assert.Equal("licence@example.com", LicenseInstance.EMail);
            Assert.Equal(new DateTime(2020, 1, 2), LicenseInstance.RegDate);
            Assert.False(security.LockedBySub);

            security.VerifyLicense();
            Assert.Empty(security.Products);
            Assert.Null(security.Licensed);
            Assert.False(security.HasValidApplication);
            Assert.False(LicenseInstance.LicensePresent);
        }

        [Fact]
        public void AMalformedLicenceTextIsRejected()
        {
            Assert.False(new ApplicationSecurity(this, "CyraNia licence\r\n{\r\nProducts:ImgAnnotations\r\n}").StartStatus);
            Assert.False(new ApplicationSecurity(this, string.Empty).StartStatus);
        }

        [Fact]
        public void ALicenceConnectionSignInIsRefused()
        {
            Client client = new Client("127.0.0.1", LicenseServer.LicenseServer.ConnectionPort, "password", Client.UserType.Staff);
            ManualResetEvent failed = new ManualResetEvent(false);
            bool signedIn = false;
            client.SignedIn += delegate { signedIn = true; };
            client.SignInFailed += delegate { failed.Set(); };
            client.SignIn();

            Assert.True(failed.WaitOne(TimeSpan.FromSeconds(10)));
            Assert.False(signedIn);
            Assert.False(client.IsSignedIn);
        }
    }
}
