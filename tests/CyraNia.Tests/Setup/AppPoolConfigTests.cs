using System;
using System.Collections;
using System.Configuration.Install;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using CyraNia.Installer.CustomActions;
using CyraNia.Installer.CustomActions.Dialogs;
using Microsoft.Win32;
using Xunit;

namespace CyraNia.Tests.Setup
{
    // The custom actions as installutil runs them, on the IIS stand-in (stubs/IIS): IIS 10 is "installed"
    // by its InetStp registry key (Mono's registry, under MONO_REGISTRY_PATH) and a fresh applicationHost.config
    // under %windir%\System32\inetsrv\config.
    public class AppPoolConfigTests : IDisposable
    {
        private readonly string _root = Path.Combine(Path.GetTempPath(), "CyraNia.Setup." + Guid.NewGuid().ToString("N"));

        static AppPoolConfigTests()
        {
            System.Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "CyraNia.Setup.registry"));
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\InetStp"))
                key.SetValue("MajorVersion", 10);
        }

        public AppPoolConfigTests()
        {
            Directory.CreateDirectory(ConfigPath("inetsrv", "config"));
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "IIS", "applicationHost.config"), ConfigPath("inetsrv", "config", "applicationHost.config"));
            Directory.CreateDirectory(Path.Combine(_root, "inetpub", "wwwroot"));
            System.Environment.SetEnvironmentVariable("windir", _root);
            System.Environment.SetEnvironmentVariable("SystemDrive", _root);
        }

        public void Dispose()
        {
            Directory.Delete(_root, true);
        }

        private string ConfigPath(params string[] parts)
        {
            return Path.Combine(new[] { _root, "System32" }.Concat(parts).ToArray());
        }

        private XElement Host()
        {
            return XDocument.Load(ConfigPath("inetsrv", "config", "applicationHost.config")).Root.Element("system.applicationHost");
        }

        // The context as the installer host fills it from its "name=value" arguments (Mono's
        // InstallContext(string, string[]) lower-cases the values, so they are set one by one).
        private static AppPoolConfig Installer(params string[] parameters)
        {
            InstallContext context = new InstallContext();
            foreach (string parameter in parameters)
                context.Parameters[parameter.Substring(0, parameter.IndexOf('='))] = parameter.Substring(parameter.IndexOf('=') + 1);
            return new AppPoolConfig { Context = context };
        }

        // The user at the setup's windows: confirms or cancels the IIS dialog, and closes the message
        // boxes that Commit shows for the example scripts that are not installed.
        private static Timer User(bool confirm)
        {
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (form is frmIISSetup)
                        (confirm ? form.AcceptButton : form.CancelButton).PerformClick();
                    else
                        form.Close();
                }
            };
            timer.Start();
            return timer;
        }

        [Fact]
        public void InstallCommitThenUninstall_CreatesAndAssignsThePoolThenRemovesTheApplication()
        {
            string script = Path.Combine(_root, "Examples", "Web", "Forms", "CSharp", "IC.Web.ImageEditor", "Scripts", "ImageEditor.js");
            Directory.CreateDirectory(Path.GetDirectoryName(script));
            File.WriteAllLines(script, new[] { "//var webServiceURL = \"/{0}/ImageService.svc\";", "//var webServiceURL = \"/{0}/api\";" });
            string[] parameters = { "targetTITLE=CyraNia Setup", "TARGETVDIR=ImageEditor", "targetFIXED=true", "TARGETDIR=" + _root, "TARGETDIRWEBAPI=" + Path.Combine(_root, "WebApi") };
            IDictionary state = new Hashtable();

            AppPoolConfig installer = Installer(parameters);
            using (User(true))
            {
                installer.Install(state);
                installer.Commit(state);
            }

            XElement pool = Host().Element("applicationPools").Elements("add").Single(p => (string)p.Attribute("name") == "IC ASP.NET 4.0");
            Assert.Equal("NetworkService", (string)pool.Element("processModel").Attribute("identityType"));
            XElement app = Host().Descendants("application").Single(a => (string)a.Attribute("path") == "/ImageEditor");
            Assert.Equal("1", (string)app.Parent.Attribute("id"));
            Assert.Equal("IC ASP.NET 4.0", (string)app.Attribute("applicationPool"));
            Assert.Equal(Path.Combine(_root, "WebApi"), (string)app.Element("virtualDirectory").Attribute("physicalPath"));
            Assert.Equal(new[] { "//var webServiceURL = \"/ImageEditor/ImageService.svc\";", "var webServiceURL = \"/ImageEditor/api\";" }, File.ReadAllLines(script));
            Assert.True(File.Exists(Path.Combine(_root, "inetpub", "wwwroot", "clientaccesspolicy.xml")));

            Installer("TARGETVDIR=ImageEditor", "targetFIXED=true").Uninstall(state);

            Assert.DoesNotContain(Host().Descendants("application"), a => (string)a.Attribute("path") == "/ImageEditor");
        }

        [Fact]
        public void InstallCommit_WithASiteOtherThanTheFirstChosen_AssignsThePoolInThatSite()
        {
            XDocument config = XDocument.Load(ConfigPath("inetsrv", "config", "applicationHost.config"));
            config.Root.Element("system.applicationHost").Element("sites").Add(new XElement("site", new XAttribute("name", "Second Site"), new XAttribute("id", "2"),
                new XElement("application", new XAttribute("path", "/"), new XElement("virtualDirectory", new XAttribute("path", "/"), new XAttribute("physicalPath", _root))),
                new XElement("application", new XAttribute("path", "/ImageEditor"), new XElement("virtualDirectory", new XAttribute("path", "/"), new XAttribute("physicalPath", _root)))));
            config.Save(ConfigPath("inetsrv", "config", "applicationHost.config"));
            IDictionary state = new Hashtable();

            AppPoolConfig installer = Installer("targetTITLE=CyraNia Setup", "TARGETVDIR=ImageEditor", "targetFIXED=false");
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                foreach (frmIISSetup form in Application.OpenForms.OfType<frmIISSetup>().ToArray())
                {
                    ((ComboBox)form.Controls.Find("cboWebSite", true).Single()).SelectedIndex = 1;
                    form.AcceptButton.PerformClick();
                }
            };
            using (timer)
            {
                timer.Start();
                installer.Install(state);
                installer.Commit(state);
            }

            XElement app = Host().Descendants("application").Single(a => (string)a.Attribute("path") == "/ImageEditor");
            Assert.Equal("2", (string)app.Parent.Attribute("id"));
            Assert.Equal("IC ASP.NET 4.0", (string)app.Attribute("applicationPool"));
        }

        [Fact]
        public void Install_WhenTheIISDialogIsCancelled_FailsWithTheDialogsMessageAndChangesNothing()
        {
            string before = Host().ToString();

            InstallException error;
            using (User(false))
                error = Assert.Throws<InstallException>(() => Installer("targetTITLE=CyraNia Setup", "TARGETVDIR=ImageEditor", "targetFIXED=true").Install(new Hashtable()));

            Assert.Equal("IIS configuration was cancelled by the user.", error.Message);
            Assert.Equal(before, Host().ToString());
        }
    }
}
