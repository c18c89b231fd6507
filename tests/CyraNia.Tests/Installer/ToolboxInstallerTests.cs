using System;
using System.IO;
using System.Linq;
using CyraNia.Installer;
using EnvDTE;
using VisualStudio;
using Xunit;

namespace CyraNia.Tests.Installer
{
    /// <summary>
    /// Runs the toolbox manager's own Main against the Visual Studio stand-in and reads the toolbox it leaves
    /// (kept in the stand-in's file between runs).
    /// </summary>
    public class ToolboxInstallerTests : IDisposable
    {
        private const string Tab = "All Windows Forms";

        // The stand-in's file as the test found it (null: absent), put back after it.
        private readonly byte[] savedToolBox = File.Exists(VisualStudio.DTE.ToolBoxFile) ? File.ReadAllBytes(VisualStudio.DTE.ToolBoxFile) : null;

        public void Dispose()
        {
            if (savedToolBox == null)
            {
                File.Delete(VisualStudio.DTE.ToolBoxFile);
            }
            else
            {
                File.WriteAllBytes(VisualStudio.DTE.ToolBoxFile, savedToolBox);
            }
        }

        private static void RunInstaller(params string[] args)
        {
            TextReader stdin = Console.In;
            TextWriter stdout = Console.Out;
            // An error would wait for Enter: give it none, and keep the program's progress lines out of the runner's output.
            Console.SetIn(new StringReader(string.Empty));
            Console.SetOut(new StringWriter());
            try
            {
                typeof(ToolboxManager).Assembly.EntryPoint.Invoke(null, new object[] { args });
            }
            finally
            {
                Console.SetIn(stdin);
                Console.SetOut(stdout);
            }
        }

        private static ToolBoxTabs SavedTabs()
        {
            return DTEToolBox.Load(VisualStudio.DTE.ToolBoxFile).ToolBoxTabs;
        }

        private static DTEToolBoxItem[] Items(ToolBoxTabs tabs)
        {
            return tabs.Item(Tab).ToolBoxItems.Cast<DTEToolBoxItem>().ToArray();
        }

        [Fact]
        public void Win32Sdk_InstallAddsTheControlsFromTheirFolder_UninstallRemovesThem()
        {
            File.Delete(VisualStudio.DTE.ToolBoxFile);

            RunInstaller("-win32", "-sdk", "-i");

            DTEToolBoxItem[] items = Items(SavedTabs());
            Assert.Equal(new[] { "Pointer", "ImgAnnotations", "ImgBarDecoder", "ImgEdit", "ImgThumbnails", "ImgScan" }, items.Select(i => i.Name));
            DTEToolBoxItem edit = items.Single(i => i.Name == "ImgEdit");
            Assert.Contains(@"CyraNia\Assemblies\Win32V4\", (string)edit.Data);
            Assert.EndsWith("CyraNia.Win32.ImgEdit.dll", (string)edit.Data);
            Assert.Equal(vsToolBoxItemFormat.vsToolBoxItemFormatDotNETComponent, edit.Format);

            RunInstaller("-win32", "-sdk", "-u");

            Assert.Equal(new[] { "Pointer" }, Items(SavedTabs()).Select(i => i.Name));
        }

        [Fact]
        public void Install_IntoAnExistingTab_ReplacesStaleEntriesAndKeepsOthers()
        {
            var toolBox = new DTEToolBox();
            ToolBoxItems existing = toolBox.ToolBoxTabs.Add(Tab).ToolBoxItems;
            existing.Add("Button", "System.Windows.Forms.Button", vsToolBoxItemFormat.vsToolBoxItemFormatDotNETComponent);
            existing.Add("ImgScan", @"old\CyraNia.Win32.ImgScan.dll", vsToolBoxItemFormat.vsToolBoxItemFormatDotNETComponent);
            toolBox.Save(VisualStudio.DTE.ToolBoxFile);

            RunInstaller("-win32", "-demo", "-i");

            ToolBoxTabs tabs = SavedTabs();
            Assert.Equal(1, tabs.Count);
            DTEToolBoxItem[] items = Items(tabs);
            Assert.Contains(items, i => i.Name == "Button");
            DTEToolBoxItem scan = items.Single(i => i.Name == "ImgScan");
            Assert.Contains(@"CyraNia\Examples\Assemblies\Win32V4\", (string)scan.Data);
        }
    }
}
