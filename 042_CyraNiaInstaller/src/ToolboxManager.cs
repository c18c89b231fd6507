/*
 * Drives a Visual Studio instance through the EnvDTE automation model to add or remove a named set
 * of controls in one toolbox tab. A caller sets InstallPath, TabName and ToolboxControls, then
 * calls AddToolBoxItems or RemoveToolBoxItems. Each of those starts its own DTE instance through
 * LoadDTE, locates the tab by exact name, edits its items one at a time with pauses, and quits the
 * instance in a finally block. Failures reach the caller as plain Exception objects carrying only
 * the message text.
 */
using System;
using System.Collections.Generic;
using System.Threading;

#region Usings

//add using statements below this line

using System.IO;


#endregion

namespace CyraNia.Installer
{
    public class ToolboxManager
    {
        /// <summary>
        /// The list is created here so callers can Add to it right away.
        /// </summary>
        public ToolboxManager()
        {
            ToolboxControls = new List<ToolboxControl>();
        }

        /// <summary>
        /// Folder that each DLLFullName is combined with. AddToolBoxItems throws if it is null;
        /// RemoveToolBoxItems never reads it.
        /// </summary>
        public string InstallPath { get; set; }
        
        /// <summary>
        /// Compared with existing tab names by exact, case-sensitive equality, so "All WPF
        /// Controls" and "all wpf controls" are different tabs.
        /// </summary>
        public string TabName { get; set; }
        
        public List<ToolboxControl> ToolboxControls { get; set; }


        #region Private Methods

        /// <summary>
        /// Creates a Visual Studio automation object, on .NET through the COM ProgID and on Mono
        /// through the managed type named after it. It throws when no type is found or construction
        /// fails, with the inner exception's text in the message.
        /// </summary>
        private EnvDTE.DTE LoadDTE()
        {
            EnvDTE.DTE dte = null;

            //Get the type for the Visual Studio.DTE object.
            // Mono has no COM: there the ProgID names the managed class of that full name (stubs/VisualStudio), as regasm names ProgIDs.
            Type ComType = Type.GetType("Mono.Runtime") == null ? Type.GetTypeFromProgID("VisualStudio.DTE") : Type.GetType("VisualStudio.DTE");
            if (ComType == null)
            {
                throw new Exception("No type for Visual Studio.DTE.\r\nExiting...");
            }
            //Create an instance of the type.
            try
            {
                dte = (EnvDTE.DTE)Activator.CreateInstance(ComType, true);
            }
            catch (Exception exc)
            {
                throw new Exception("CreateInstance(EnvDTE) threw Exception" + exc.ToString() + ".  Exiting...");
            }
            //Show the properties window.
            if (dte != null)
            {
                // Opens the Properties window in the new instance before any toolbox work.
                dte.ExecuteCommand("View.PropertiesWindow", string.Empty);
            }

            return dte;
        }

        /// <summary>
        /// Creates a new tab named TabName. This method does not check for an existing tab, so
        /// AddToolBoxItems calls it only after FindDataTab returns null.
        /// </summary>
        private EnvDTE.ToolBoxTab AddDataTab(EnvDTE.DTE dte)
        {
            if (dte == null)
            {
                return null;
            }

            // The toolbox window is looked up by its window-kind GUID, and its Object is cast to
            // the EnvDTE ToolBox.
            EnvDTE.Window window = dte.Windows.Item(EnvDTEConstants.vsWindowKindToolbox);
            EnvDTE.ToolBox toolBox = (EnvDTE.ToolBox)window.Object;
            EnvDTE.ToolBoxTabs toolBoxTabs = toolBox.ToolBoxTabs;
            EnvDTE.ToolBoxTab toolBoxTab = toolBoxTabs.Add(TabName);

            return toolBoxTab;
        }
        /// <summary>
        /// Returns the first tab whose name equals TabName exactly, or null. Errors while walking
        /// the tabs are rethrown with the inner exception's text.
        /// </summary>
        private EnvDTE.ToolBoxTab FindDataTab(EnvDTE.DTE dte)
        {
            EnvDTE.ToolBoxTab toolBoxTab = null;
            if (dte == null)
            {
                return null;
            }
            try
            {
                EnvDTE.Window window = dte.Windows.Item(EnvDTEConstants.vsWindowKindToolbox);
                EnvDTE.ToolBox toolBox = (EnvDTE.ToolBox)window.Object;
                EnvDTE.ToolBoxTabs toolBoxTabs = toolBox.ToolBoxTabs;

                foreach (EnvDTE.ToolBoxTab tab in toolBoxTabs)
                {
                    if (tab.Name == TabName)
                    {
                        toolBoxTab = tab;
                        break;
                    }
                }

            }
            catch (Exception exc)
            {
                throw new Exception("Walking toolbox threw Exception" + exc.ToString() + ". \r\nExiting...");
            }

            if (toolBoxTab != null)
            {
                Console.WriteLine(toolBoxTab.Name + " tab located!");
            }

            return toolBoxTab;
        }
        /// <summary>
        /// Does nothing when no tab named TabName exists; otherwise it deletes that tab.
        /// </summary>
        private void RemoveDataTab(EnvDTE.DTE dte)
        {
            EnvDTE.ToolBoxTab toolBox = FindDataTab(dte);
            if (toolBox == null)
            {
                return;
            }
            toolBox.Delete();
            toolBox.Activate();
        }
        /// <summary>
        /// Adds the DLL at dllpath as a .NET component item under the given display name.
        /// </summary>
        private void AddItemToTab(EnvDTE.ToolBoxTab tab, string name, string dllpath)
        {
            tab.ToolBoxItems.Add(name, dllpath, EnvDTE.vsToolBoxItemFormat.vsToolBoxItemFormatDotNETComponent);
            Console.WriteLine(name + " added to the toolbox.");
        }
        /// <summary>
        /// Deletes every item whose name equals name, not just the first; when none match, nothing
        /// is deleted or printed.
        /// </summary>
        private void RemoveItemFromTab(EnvDTE.ToolBoxTab tab, string name)
        {
            foreach (EnvDTE.ToolBoxItem item in tab.ToolBoxItems)
            {
                if (item.Name == name)
                {
                    item.Delete();

                    Console.WriteLine(name + " removed from the toolbox.");
                }
            }
        }

        #endregion
        /// <summary>
        /// Fails fast on a null InstallPath before starting Visual Studio. It then reuses or
        /// creates the tab. For each control it removes any item of that name and adds it again
        /// from InstallPath plus DLLFullName, e.g. &lt;ProgramFiles&gt;\CyraNia\Assemblies\WPF\
        /// plus CyraNia.WPF.ImgEdit.dll.
        /// </summary>
        public void AddToolBoxItems()
        {
            EnvDTE.DTE dte = null;

            if (InstallPath == null)
            {
                throw new Exception("InstallPath is null.  Exiting...");
            }

            dte = LoadDTE();
            
            if (dte == null)
            {
                return;
            }

            try
            {
                EnvDTE.ToolBoxTab toolBoxTab = FindDataTab(dte);
                if (toolBoxTab == null)
                {
                    toolBoxTab = AddDataTab(dte);
                }

                Console.WriteLine(" - Adding components to the toolbox tab '" + toolBoxTab.Name + "'.");

                Thread.Sleep(2000);

                //for some reason we have to select an item in the tab to add them without errors
                //since the tab might be empty at this point in the process, we can't make any
                //assumptions... so we take a shot in the dark and try to select the first one

                toolBoxTab.ToolBoxItems.Item(1).Select();
                toolBoxTab.Activate();

                foreach (ToolboxControl toolboxControl in ToolboxControls)
                {
                    string dllToInstall = Path.Combine(this.InstallPath, toolboxControl.DLLFullName);
                    // Removing first keeps a repeat run from leaving two items with the same name.
                    RemoveItemFromTab(toolBoxTab, toolboxControl.ControlName);
                    AddItemToTab(toolBoxTab, toolboxControl.ControlName, dllToInstall);
                    Thread.Sleep(2000);
                }
            }
            catch (Exception exc)
            {
                // Callers receive a new Exception holding only the original message text.
                throw new Exception(exc.Message);
            }
            finally
            {
                // Runs on success and failure alike, so the Visual Studio instance started by
                // LoadDTE is closed either way.
                try
                {
                    if (dte != null)
                    {
                        dte.Quit();
                        Console.WriteLine("EnvDTE exited sucessfully.");
                    }
                }
                catch (Exception exc)
                {
                    throw new Exception(exc.Message);
                }
            }
        }
        /// <summary>
        /// Needs only TabName and the ControlName values. A missing tab returns early, and the
        /// finally block still quits the DTE instance. A found tab is left in place even when
        /// emptied.
        /// </summary>
        public void RemoveToolBoxItems()
        {
            EnvDTE.DTE dte = null;

            dte = LoadDTE();

            if (dte == null)
            {
                return;
            }

            try
            {
                EnvDTE.ToolBoxTab toolBoxTab = FindDataTab(dte);
                if (toolBoxTab == null)
                {
                    return;
                }

                toolBoxTab.Activate();

                foreach (ToolboxControl toolboxControl in ToolboxControls)
                {
                    RemoveItemFromTab(toolBoxTab, toolboxControl.ControlName);
                    Thread.Sleep(1000);
                }
            }
            catch (Exception exc)
            {
                throw new Exception(exc.Message);
            }
            finally
            {
                try
                {
                    if (dte != null)
                    {
                        dte.Quit();
                        Console.WriteLine("EnvDTE exited sucessfully.");
                    }
                }
                catch (Exception exc)
                {
                    throw new Exception(exc.Message);
                }
            }
        }
    }
}
