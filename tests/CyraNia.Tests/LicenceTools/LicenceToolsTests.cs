using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CyraNia.LicenseManager;
using Xunit;

namespace CyraNia.Tests.LicenceTools
{
    /// <summary>
    /// The licence manager and the licence installer, through their own start-up code. The licence
    /// server is the stand-in of stubs/LicenseServer (App.config points the licence client at it),
    /// which refuses every licence.
    /// </summary>
    public class LicenceToolsTests : IClassFixture<LicenceToolsTests.ServerFixture>
    {
        public sealed class ServerFixture : IDisposable
        {
            readonly LicenseServer.LicenseServer server = new LicenseServer.LicenseServer(LicenseServer.LicenseServer.ServiceAddress, LicenseServer.LicenseServer.ConnectionPort);

            public void Dispose()
            {
                // The licence clients keep their connections: closed before the server, whose port
                // is then free again for the next test class's server.
                ServicePointManager.FindServicePoint(new Uri(LicenseServer.LicenseServer.ServiceAddress)).CloseConnectionGroup(null);
                Thread.Sleep(500);
                server.Dispose();
            }
        }

        const string WpfLicence = "CyraNia licence\r\n{\r\nProducts:ImgEdit,ImgScan\r\nCompany:Example Imaging Ltd\r\n"
            + "EMail:licence@example.com\r\nKey:0000-1111-2222\r\nRegistration:2020-01-02\r\nExpiration:2030-03-04\r\n"
            + "ServiceUrl:http://127.0.0.1:47331/LicenseManager\r\nServerRuntimes:2\r\n}";

        static T Find<T>(Control form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Whether a product label shows the not-registered (red) mark.
        /// </summary>
        static bool ShowsNotRegistered(Label label)
        {
            Color dot = ((Bitmap)label.Image).GetPixel(8, 8);
            return dot.R > 100 && dot.G < 50;
        }

        /// <summary>
        /// Shows the licence manager as the program starts it, runs the steps one timer tick
        /// apart while it stands, and closes it after the last.
        /// </summary>
        static void Run(frmLicenseManager form, params Func<bool>[] steps)
        {
            int step = 0, ticks = 0;
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += delegate
            {
                if (!form.Visible) return;
                try
                {
                    if (step < steps.Length && steps[step]()) step++;
                }
                finally
                {
                    // A step that throws counts as a tick, so the form closes all the same.
                    if (step == steps.Length || ++ticks > 300)
                    {
                        timer.Stop();
                        form.Close();
                    }
                }
            };
            timer.Start();
            form.ShowDialog();
            Assert.Equal(steps.Length, step);
        }

        [Fact]
        public void ActivatingIsAnsweredNotLicensedAndShownOnTheProductTab()
        {
            frmLicenseManager form = new frmLicenseManager(new string[0]);
            Label codeInfo = Find<Label>(form, "lblCodeInfo");
            bool unregistered = false, registered = true;
            Run(form,
                () => { Find<Button>(form, "btnActivate").PerformClick(); return true; },
                () =>
                {
                    if (!codeInfo.Text.StartsWith("Not licensed")) return false;
                    unregistered = Find<Label>(form, "lblUnregistered").Visible;
                    registered = Find<Label>(form, "lblRegistered").Visible;
                    return true;
                });

            Assert.StartsWith("Not licensed: the licence server grants no licence for key " + Find<TextBox>(form, "txtRegCode").Text, codeInfo.Text);
            Assert.True(unregistered);
            Assert.False(registered);
            Assert.Equal(0, Find<TabControl>(form, "tcProducts").SelectedIndex);
            Assert.All(new[] { "lblImgEdit", "lblImgScan", "lblImgAnnotations" }, name => Assert.True(ShowsNotRegistered(Find<Label>(form, name))));
        }

        [Fact]
        public void AttachingALicenceOfOnePlatformFillsItsTab()
        {
            string file = Path.Combine(Path.GetTempPath(), "CyraNia.WPF.lic");
            File.WriteAllText(file, WpfLicence);
            // The file dialog moves the process's current folder: put back for the other tests.
            string folder = System.Environment.CurrentDirectory;
            Form[] earlier = Application.OpenForms.Cast<Form>().ToArray();
            frmLicenseManager form = new frmLicenseManager(new string[0]);
            LinkLabel attach = Find<LinkLabel>(form, "lbAttachedLicense");
            try
            {
                Run(form,
                    () =>
                    {
                        Find<RadioButton>(form, "rbWPF").Checked = true;
                        // A click on the link, after this tick: the file dialog is modal.
                        form.BeginInvoke(new MethodInvoker(delegate
                        {
                            typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                                .Invoke(attach, new object[] { new LinkLabelLinkClickedEventArgs(attach.Links[0]) });
                        }));
                        return true;
                    },
                    () =>
                    {
                        // The file dialog: the licence file's name, then Open.
                        Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != form && f.Visible && !earlier.Contains(f));
                        if (dialog == null) return false;
                        ComboBox name = dialog.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown);
                        name.Text = file;
                        ((Button)dialog.AcceptButton).PerformClick();
                        return true;
                    },
                    () => Find<Label>(form, "lblWPFImgEdit").Enabled);
            }
            finally
            {
                System.Environment.CurrentDirectory = folder;
                File.Delete(file);
            }

            Assert.Equal(2, Find<TabControl>(form, "tcProducts").SelectedIndex);
            Assert.StartsWith("License of Example Imaging Ltd (licence@example.com)", Find<Label>(form, "lblCodeInfo").Text);
            Assert.Equal(new[] { "lblWPFImgEdit", "lblWPFImgScan" },
                new[] { "lblWPFImgEdit", "lblWPFImgAnnotations", "lblWPFImgScan", "lblWPFImgBarDecoder", "lblWPFImgThumbnails", "lblWPFImgBarCoder" }
                    .Where(n => Find<Label>(form, n).Enabled));
            // Listed, but the server granted nothing; the other platforms' tabs stay empty.
            Assert.True(ShowsNotRegistered(Find<Label>(form, "lblWPFImgEdit")));
            Assert.False(Find<Label>(form, "lblImgEdit").Enabled);
            Assert.False(Find<Label>(form, "lblWebImgEdit").Enabled);
        }

        [Fact]
        public void TheLicenceInstallerStopsAtItsFirstHiddenTextWhenNoLicenceFileIsGiven()
        {
            // No arguments: the default licence file beside the program, which is missing. Its
            // name, like every text of the installer, is a hidden string whose resource is absent.
            MethodInfo main = Assembly.Load("CyraNia.LicenseInstaller").GetType("LicenseInstaller").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            StringWriter output = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(output);
            Console.SetIn(new StringReader(string.Empty));
            try
            {
                TargetInvocationException stop = Assert.Throws<TargetInvocationException>(() => main.Invoke(null, new object[] { new string[0] }));
                Assert.IsType<ArgumentNullException>(stop.InnerException);
                Assert.Contains("ResourceStrings.LookupString", stop.InnerException.StackTrace);
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Equal(string.Empty, output.ToString());
        }
    }
}
