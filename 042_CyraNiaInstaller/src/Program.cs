/*
 * Parses command-line switches into a platform choice and a relative assembly folder, then adds or
 * removes that platform's controls in the Visual Studio toolbox. Main fills the two static fields
 * m_SelectedLanguage and m_SelectedComponentsPath, and every install or uninstall method reads
 * both, so Main must set them before any of those methods runs. With a third switch the action
 * runs at once; with exactly two valid switches, ShowUsage asks for a key instead. Each action
 * method builds a fresh ToolboxManager with the folder under Program Files, a tab name and five
 * controls, then calls it once.
 */
using System;
using System.IO;
using System.Threading;
using CyraNia.Installer;

namespace CyraNia.Installer
{
    class Program
    {
        /// <summary>
        /// Menu choices returned by ReadInstallationKey. None means an unrecognized key and keeps
        /// ShowUsage waiting. Exit has no case in ShowUsage's switch, so choosing it just ends the
        /// run.
        /// </summary>
        public enum InstallOptions : int
        {
            None = 0,
            Install,
            Uninstall,
            Exit
        }

        /// <summary>
        /// Target platform picked by the first switch. None is the field's starting value and
        /// matches no dispatch branch, so install and uninstall requests do nothing until Main
        /// recognizes a platform.
        /// </summary>
        public enum LanguageOptions : int
        {
            None = 0,
            Silverlight,
            WPF,
            Win32,
        }

        /// <summary>
        /// Shared by Main, ShowUsage and the six action methods; only Main assigns it.
        /// </summary>
        static LanguageOptions m_SelectedLanguage = LanguageOptions.None;
        /// <summary>
        /// Relative folder under Program Files; Main overwrites this base and then appends a
        /// platform subfolder. It has no leading backslash, so Path.Combine appends it to the
        /// Program Files path rather than replacing it. It ends in a backslash, so DLL names
        /// combine straight onto it.
        /// </summary>
        static string m_SelectedComponentsPath = @"CyraNia\Assemblies\";

        /// <summary>
        /// Expects the platform switch first, the build switch second and an optional action switch
        /// third, for example "-wpf -sdk -u". With fewer than two arguments the program ends with
        /// no output.
        /// </summary>
        static void Main(string[] args)
        {
            bool isArgsParsed = false;

            if (args != null && args.Length >= 2)
            {
                // The first two switches are compared case-sensitively here, so only the lowercase
                // forms pass. "-SDK" fails this test and leaves both fields at their defaults,
                // even though the switches below upper-case their input.
                if (args[1] == "-demo" || args[1] == "-sdk")
                {
                    if (args[0] == "-sl" || args[0] == "-wpf" || args[0] == "-win32")
                    {
                        // Order matters. The base folder must be set first because the platform
                        // switch appends to it, e.g. "-wpf -demo" gives
                        // CyraNia\Examples\Assemblies\WPF\.
                        switch (args[1].ToUpper())
                        {
                            case "-DEMO":
                                m_SelectedComponentsPath = @"CyraNia\Examples\Assemblies\";
                                break;
                            case "-SDK":
                                m_SelectedComponentsPath = @"CyraNia\Assemblies\";
                                break;
                            default:
                                return;
                        }
                        switch (args[0].ToUpper())
                        {
                            case "-SL":
                                m_SelectedLanguage = LanguageOptions.Silverlight;
                                m_SelectedComponentsPath += @"Silverlight\Version4\";
                                break;
                            case "-WPF":
                                m_SelectedLanguage = LanguageOptions.WPF;
                                m_SelectedComponentsPath += @"WPF\";
                                break;
                            case "-WIN32":
                                m_SelectedLanguage = LanguageOptions.Win32;
                                m_SelectedComponentsPath += @"Win32V4\";
                                break;
                            default:
                                return;
                        }
                        // Set only when both switches matched. It gates the interactive fallback
                        // below, not the three-argument path.
                        isArgsParsed = true;
                    }
                }
                // This check runs whether or not the first two switches were recognized. With
                // unrecognized ones m_SelectedLanguage is still None, so "-i" or "-u" matches no
                // branch and the program ends silently. The action switch is upper-cased, so "-i"
                // and "-I" both work.
                if (args != null && args.Length == 3)
                {
                    switch (args[2].ToUpper())
                    {
                        case "-I":
                            if (m_SelectedLanguage == LanguageOptions.Silverlight)
                            {
                                InstallSLComponents();
                            }
                            if (m_SelectedLanguage == LanguageOptions.WPF)
                            {
                                InstallWPFComponents();
                            }
                            if (m_SelectedLanguage == LanguageOptions.Win32)
                            {
                                InstallWin32Components();
                            }
                            break;
                        case "-U":
                            if (m_SelectedLanguage == LanguageOptions.Silverlight)
                            {
                                UninstallSLComponents();
                            }
                            if (m_SelectedLanguage == LanguageOptions.WPF)
                            {
                                UninstallWPFComponents();
                            }
                            if (m_SelectedLanguage == LanguageOptions.Win32)
                            {
                                UninstallWin32Components();
                            }
                            break;
                        // Any other third switch falls back to the interactive menu.
                        default:
                            ShowUsage();
                            break;
                    }
                    // Returning here keeps the three-argument case from also reaching the menu
                    // below.
                    return;
                }
                else if (isArgsParsed)
                {
                    // Reached with exactly two valid switches, or with more than three valid ones,
                    // since only Length == 3 is handled above.
                    ShowUsage();
                }
            }
        }

        /// <summary>
        /// Prints the key menu, then blocks until I, U or E is pressed and runs the matching action
        /// for the platform Main already chose.
        /// </summary>
        private static void ShowUsage()
        {
            Console.WriteLine("CyraNia VS Toolbox Manager.");
            Console.WriteLine();
            Console.WriteLine("Please choose the installation key:");
            Console.WriteLine(" -> i - Install components to the toolbox");
            Console.WriteLine(" -> u - Unistall components from the toolbox");
            Console.WriteLine(" -> e - Exists the program.");

            InstallOptions option = InstallOptions.None;
            // ReadInstallationKey returns None for any other key, so this loop keeps reading until
            // one of the three listed keys arrives.
            while (option == InstallOptions.None)
            {
                option = ReadInstallationKey();
            }

            // Exit has no case here, so choosing it returns straight to Main, which then ends.
            switch (option)
            {
                case InstallOptions.Install:
                    if (m_SelectedLanguage == LanguageOptions.Silverlight)
                    {
                        InstallSLComponents();
                    }
                    if (m_SelectedLanguage == LanguageOptions.WPF)
                    {
                        InstallWPFComponents();
                    }
                    if (m_SelectedLanguage == LanguageOptions.Win32)
                    {
                        InstallWin32Components();
                    }
                    break;
                case InstallOptions.Uninstall:
                    if (m_SelectedLanguage == LanguageOptions.Silverlight)
                    {
                        UninstallSLComponents();
                    }
                    if (m_SelectedLanguage == LanguageOptions.WPF)
                    {
                        UninstallWPFComponents();
                    }
                    if (m_SelectedLanguage == LanguageOptions.Win32)
                    {
                        UninstallWin32Components();
                    }
                    break;
            }
        }



        private static InstallOptions ReadInstallationKey()
        {
            var key = Console.ReadKey(true);
            switch (key.Key.ToString().ToUpper())
            {
                case "I":
                    return InstallOptions.Install;
                case "U":
                    return InstallOptions.Uninstall;
                case "E":
                    return InstallOptions.Exit;
                default:
                    return InstallOptions.None;
            }
        }
        /// <summary>
        /// Adds the Silverlight set to the tab "All Silverlight Controls". Errors from the manager,
        /// including a missing Visual Studio DTE type, are caught here and printed. ReadLine then
        /// makes the console wait for Enter before the program ends.
        /// </summary>
        private static void InstallSLComponents()
        {
            try
            {
                Console.WriteLine();
                Console.WriteLine(" - Adding Silverlight components to the toolbox...");
                Thread.Sleep(2000);

                string programFiles = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
                // Example: Program Files + CyraNia\Assemblies\Silverlight\Version4\. For a 32-bit
                // process on 64-bit Windows, ProgramFiles resolves to the x86 folder.
                string SLComponentsPath = Path.Combine(programFiles, m_SelectedComponentsPath);

                // A new manager is made on each call and starts with an empty control list, so the
                // five entries below are the whole set it handles.
                var manager = new ToolboxManager();

                // InstallPath, TabName and the control list must be filled before AddToolBoxItems,
                // which reads all three; a null InstallPath makes it throw.
                manager.InstallPath = SLComponentsPath;
                manager.TabName = "All Silverlight Controls";
                // Each entry pairs a DLL file name, later combined with InstallPath, with the
                // toolbox item name used to find existing copies.
                manager.ToolboxControls.Add(new ToolboxControl(@"CyraNia.SL.ImgAnnotations.dll", "ImgAnnotations"));
                manager.ToolboxControls.Add(new ToolboxControl(@"CyraNia.SL.ImgBarDecoder.dll", "ImgBarDecoder"));
                manager.ToolboxControls.Add(new ToolboxControl(@"CyraNia.SL.ImgEdit.dll", "ImgEdit"));
                manager.ToolboxControls.Add(new ToolboxControl(@"CyraNia.SL.ImgPrint.dll", "ImgPrint"));
                manager.ToolboxControls.Add(new ToolboxControl(@"CyraNia.SL.ImgThumbnails.dll", "ImgThumbnails"));

                // Starts Visual Studio through DTE, finds or creates the tab, and replaces each
                // named item. It quits that DTE instance before returning or throwing.
                manager.AddToolBoxItems();

                Console.WriteLine("Exiting...");
                // Leaves the final messages on screen for three seconds before control returns to
                // Main and the process ends.
                Thread.Sleep(3000);
            }
            catch (Exception exc)
            {
                Console.WriteLine();
                Console.WriteLine("Error:");
                Console.WriteLine(exc.Message);
                Console.ReadLine();
            }
        }
        /// <summary>
        /// Removes the Silverlight items from the tab that the install method fills. Removal finds
        /// the tab and items by exact name, so the tab name and control names must match
        /// InstallSLComponents exactly. The DLL names are carried along but are not used for
        /// removal.
        /// </summary>
        private static void UninstallSLComponents()
        {
            try
            {
                Console.WriteLine();
                Console.WriteLine(" - Removing Silverlight components from the toolbox...");
                Thread.Sleep(2000);

                string programFiles = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
                string SLComponentsPath = Path.Combine(programFiles, m_SelectedComponentsPath);

                var manager = new ToolboxManager();

                manager.InstallPath = SLComponentsPath;
                manager.TabName = "All Silverlight Controls";
                manager.ToolboxControls.Add(new ToolboxControl(@"CyraNia.SL.ImgAnnotations.dll", "ImgAnnotations"));
                manager.ToolboxControls.Add(new ToolboxControl(@"CyraNia.SL.ImgBarDecoder.dll", "ImgBarDecoder"));
                manager.ToolboxControls.Add(new ToolboxControl(@"CyraNia.SL.ImgEdit.dll", "ImgEdit"));
                manager.ToolboxControls.Add(new ToolboxControl(@"CyraNia.SL.ImgPrint.dll", "ImgPrint"));
                manager.ToolboxControls.Add(new ToolboxControl(@"CyraNia.SL.ImgThumbnails.dll", "ImgThumbnails"));

                // Finds the tab and deletes each listed item. If the tab is missing, it does
                // nothing, and an emptied tab is left in place.
                manager.RemoveToolBoxItems();

                Console.WriteLine("Exiting...");
                Thread.Sleep(3000);
            }
            catch (Exception exc)
            {
                Console.WriteLine();
                Console.WriteLine("Error:");
                Console.WriteLine(exc.Message);
                Console.ReadLine();
            }
        }
        /// <summary>
        /// Same flow as the Silverlight install, with the WPF tab name and a different set, in
        /// which ImgScan takes the place of ImgPrint.
        /// </summary>
        private static void InstallWPFComponents()
        {
            try
            {
                Console.WriteLine();
                Console.WriteLine(" - Adding WPF components to the toolbox...");
                Thread.Sleep(2000);

                string programFiles = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
                // With "-wpf -sdk" this yields <ProgramFiles>\CyraNia\Assemblies\WPF\.
                string WPFComponentsPath = Path.Combine(programFiles, m_SelectedComponentsPath);

                var manager = new ToolboxManager();

                manager.InstallPath = WPFComponentsPath;
                manager.TabName = "All WPF Controls";
                manager.ToolboxControls.Add(new ToolboxControl(@"CyraNia.WPF.ImgAnnotations.dll", "ImgAnnotations"));
                manager.ToolboxControls.Add(new ToolboxControl(@"CyraNia.WPF.ImgBarDecoder.dll", "ImgBarDecoder"));
                manager.ToolboxControls.Add(new ToolboxControl(@"CyraNia.WPF.ImgEdit.dll", "ImgEdit"));
                manager.ToolboxControls.Add(new ToolboxControl(@"CyraNia.WPF.ImgThumbnails.dll", "ImgThumbnails"));
                manager.ToolboxControls.Add(new ToolboxControl(@"CyraNia.WPF.ImgScan.dll", "ImgScan"));

                manager.AddToolBoxItems();

                Console.WriteLine("Exiting...");
                Thread.Sleep(3000);
            }
            catch (Exception exc)
            {
                Console.WriteLine();
                Console.WriteLine("Error:");
                Console.WriteLine(exc.Message);
                Console.ReadLine();
            }
        }
        /// <summary>
        /// Removes the five WPF item names from "All WPF Controls". It must list the same
        /// ControlName values as InstallWPFComponents for every installed item to be found.
        /// </summary>
        private static void UninstallWPFComponents()
        {
            try
            {
                Console.WriteLine();
                Console.WriteLine(" - Removing WPF components from the toolbox...");
                Thread.Sleep(2000);

                string programFiles = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
                string WPFComponentsPath = Path.Combine(programFiles, m_SelectedComponentsPath);

                var manager = new ToolboxManager();

                manager.InstallPath = WPFComponentsPath;
                manager.TabName = "All WPF Controls";
                manager.ToolboxControls.Add(new ToolboxControl(@"CyraNia.WPF.ImgAnnotations.dll", "ImgAnnotations"));
                manager.ToolboxControls.Add(new ToolboxControl(@"CyraNia.WPF.ImgBarDecoder.dll", "ImgBarDecoder"));
                manager.ToolboxControls.Add(new ToolboxControl(@"CyraNia.WPF.ImgEdit.dll", "ImgEdit"));
                manager.ToolboxControls.Add(new ToolboxControl(@"CyraNia.WPF.ImgThumbnails.dll", "ImgThumbnails"));
                manager.ToolboxControls.Add(new ToolboxControl(@"CyraNia.WPF.ImgScan.dll", "ImgScan"));

                // Only ControlName is read here; each matching item is deleted wherever its DLL
                // came from.
                manager.RemoveToolBoxItems();

                Console.WriteLine("Exiting...");
                Thread.Sleep(3000);
            }
            catch (Exception exc)
            {
                Console.WriteLine();
                Console.WriteLine("Error:");
                Console.WriteLine(exc.Message);
                Console.ReadLine();
            }
        }

        /// <summary>
        /// Windows Forms variant: the tab is "All Windows Forms" and the files come from the
        /// Win32V4 folder that Main appended for "-win32".
        /// </summary>
        private static void InstallWin32Components()
        {
            try
            {
                Console.WriteLine();
                Console.WriteLine(" - Adding Win32 components to the toolbox...");
                Thread.Sleep(2000);

                string programFiles = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
                // For "-win32 -demo" this gives
                // <ProgramFiles>\CyraNia\Examples\Assemblies\Win32V4\.
                string Win32ComponentsPath = Path.Combine(programFiles, m_SelectedComponentsPath);

                var manager = new ToolboxManager();

                manager.InstallPath = Win32ComponentsPath;
                manager.TabName = "All Windows Forms";
                manager.ToolboxControls.Add(new ToolboxControl(@"CyraNia.Win32.ImgAnnotations.dll", "ImgAnnotations"));
                manager.ToolboxControls.Add(new ToolboxControl(@"CyraNia.Win32.ImgBarDecoder.dll", "ImgBarDecoder"));
                manager.ToolboxControls.Add(new ToolboxControl(@"CyraNia.Win32.ImgEdit.dll", "ImgEdit"));
                manager.ToolboxControls.Add(new ToolboxControl(@"CyraNia.Win32.ImgThumbnails.dll", "ImgThumbnails"));
                manager.ToolboxControls.Add(new ToolboxControl(@"CyraNia.Win32.ImgScan.dll", "ImgScan"));

                // Each listed name is first removed from the tab and then added, so running
                // install twice replaces the items instead of duplicating them.
                manager.AddToolBoxItems();

                Console.WriteLine("Exiting...");
                Thread.Sleep(3000);
            }
            catch (Exception exc)
            {
                Console.WriteLine();
                Console.WriteLine("Error:");
                Console.WriteLine(exc.Message);
                Console.ReadLine();
            }
        }
        /// <summary>
        /// Counterpart of InstallWin32Components; the tab name and the five ControlName values must
        /// stay identical to it.
        /// </summary>
        private static void UninstallWin32Components()
        {
            try
            {
                Console.WriteLine();
                Console.WriteLine(" - Removing Win32 components from the toolbox...");
                Thread.Sleep(2000);

                string programFiles = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
                string Win32ComponentsPath = Path.Combine(programFiles, m_SelectedComponentsPath);

                var manager = new ToolboxManager();

                manager.InstallPath = Win32ComponentsPath;
                manager.TabName = "All Windows Forms";
                manager.ToolboxControls.Add(new ToolboxControl(@"CyraNia.Win32.ImgAnnotations.dll", "ImgAnnotations"));
                manager.ToolboxControls.Add(new ToolboxControl(@"CyraNia.Win32.ImgBarDecoder.dll", "ImgBarDecoder"));
                manager.ToolboxControls.Add(new ToolboxControl(@"CyraNia.Win32.ImgEdit.dll", "ImgEdit"));
                manager.ToolboxControls.Add(new ToolboxControl(@"CyraNia.Win32.ImgThumbnails.dll", "ImgThumbnails"));
                manager.ToolboxControls.Add(new ToolboxControl(@"CyraNia.Win32.ImgScan.dll", "ImgScan"));

                manager.RemoveToolBoxItems();

                Console.WriteLine("Exiting...");
                Thread.Sleep(3000);
            }
            catch (Exception exc)
            {
                Console.WriteLine();
                Console.WriteLine("Error:");
                Console.WriteLine(exc.Message);
                // The error path waits for Enter instead of the fixed delay used on success, so
                // the message stays readable.
                Console.ReadLine();
            }
        }
    }
}
