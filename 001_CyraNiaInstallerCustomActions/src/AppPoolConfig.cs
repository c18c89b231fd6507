/*
 * Sets up IIS for installed web examples as a custom action of a setup package. Install shows an
 * IIS setup dialog, stores its choices in static fields and in Context.Parameters, then creates or
 * updates an application pool. It uses one of three paths: ADSI metabase calls for IIS older than
 * 7, ServerManager for newer IIS, or the "Ex" ServerManager methods when targetFIXED is true.
 * Commit patches service URLs in the example scripts, assigns the pool to the virtual directory's
 * application (creating that application in the Ex path), drops a policy file into the site root,
 * opens an optional URL and runs a bundled redistributable quietly. Uninstall recycles pools whose
 * names start with "IC"; in the Ex path it first removes the application. The static fields keep
 * what Install gathered for later calls in the same process, and each phase re-reads the
 * parameters it depends on when they are present.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.DirectoryServices;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;

using Microsoft.Web.Administration;

using IC.Installer;
using IC.Installer.InteropServices;
using CyraNia.Installer.CustomActions.Dialogs;

namespace CyraNia.Installer.CustomActions
{
  /// <summary>
  /// Class with methods for configuration.
  /// </summary>
  [RunInstaller(true)]
  public class AppPoolConfig : System.Configuration.Install.Installer
  {
    private static string strServer = "localhost";
    /// <summary>
    /// Metabase-style site path. When no site ID was chosen, WebAdministrationCommit reads the
    /// number after the slash as a 1-based site index, so "W3SVC/1" selects Sites[0].
    /// </summary>
    private static string strTargetSite = "W3SVC/1";
    /// <summary>
    /// Virtual directory name without a leading slash; application paths are built as "/" + this
    /// value.
    /// </summary>
    public static string strTargetVDir = "";
    public static string strTargetDir = "";
    /// <summary>
    /// Physical path for the application that WebAdministrationCommitEx creates. Commit fills it
    /// from TARGETDIRWS or TARGETDIRWEBAPI.
    /// </summary>
    private static string strTargetDirWS = "";
    /// <summary>
    /// -1 means no site was picked in the dialog. The commit methods then fall back to the index
    /// parsed from strTargetSite, or to the first started site bound to port 80.
    /// </summary>
    private static long lngTargetSiteID = -1;
    /// <summary>
    /// Name of the pool that is created and assigned. It is switched to the core name when
    /// m_IsTargetCoreApp is true.
    /// </summary>
    private static string strAppPoolName = "IC ASP.NET 4.0";
    /// <summary>
    /// When true, the Ex methods run whatever the IIS version is; the value is read from the
    /// targetFIXED parameter.
    /// </summary>
    public static bool m_targetFixed = false;
    /// <summary>
    /// Recomputed from OS bitness before each use; true only on a 32-bit OS, which turns
    /// Enable32BitAppOnWin64 on.
    /// </summary>
    private static bool m_IsTargetCPUX86 = true;
    /// <summary>
    /// Decides which commented service URL line gets enabled in the scripts, and which path
    /// parameter feeds strTargetDirWS.
    /// </summary>
    private static bool m_IsWCFService = false;
    /// <summary>
    /// Selects the core pool name, an empty runtime version and AlwaysRunning start mode in
    /// WebAdministrationInstallEx.
    /// </summary>
    public static bool m_IsTargetCoreApp = false;    


    /// Performs installation configuration.
    ///
    /// <param name="stateSaver">An <see cref="T:System.Collections.IDictionary" /> object used to save installation state information.</param>
    public override void Install(IDictionary stateSaver)
    {
      // show IIS configuration dialog and get information
      WindowWrapper targetWindow = FindWindow(Context.Parameters["targetTITLE"]);
      // The dialog is owned by the window whose caption equals targetTITLE, so it appears over the
      // installer window with the same title.
      frmIISSetup iisSetup = new frmIISSetup(this.Context);
      iisSetup.Text = Context.Parameters["targetTITLE"];

      // Read before the dialog; when the key is absent the static keeps its current value.
      if (Context.Parameters.ContainsKey("targetCORE"))
      {
        m_IsTargetCoreApp = Convert.ToBoolean(Context.Parameters["targetCORE"]);
      }      

      // Any result other than OK aborts Install with the dialog's own message, before IIS is
      // touched.
      if (iisSetup.ShowDialog(targetWindow) != DialogResult.OK)
      {
        throw new InstallException(iisSetup.Message);
      }
      else
      {
        // The chosen virtual directory and WCF flag are written back into Context.Parameters as
        // TARGETVDIR and ISWCFSERVICE, so later phases reading the context can find them.
        lngTargetSiteID = iisSetup.WebSiteID;
        Context.Parameters["TARGETVDIR"] = strTargetVDir = iisSetup.VirtualDirectory;
        m_IsWCFService = iisSetup.IsWCFService;
        Context.Parameters["ISWCFSERVICE"] = m_IsWCFService.ToString();

        if (Context.Parameters.ContainsKey("TARGETDIR"))
        {
          strTargetDir = Context.Parameters["TARGETDIR"];
        }
      }

      //check if target OS is x64
      m_IsTargetCPUX86 = !Environment.Is64BitOperatingSystem;

      // Convert.ToBoolean accepts only "True" or "False" (any case) and throws FormatException on
      // other text.
      if (Context.Parameters.ContainsKey("targetFIXED"))
        m_targetFixed = Convert.ToBoolean(Context.Parameters["targetFIXED"]);

      if (m_IsTargetCoreApp == true)
      {
        strAppPoolName = "IC ASP.NET CORE";
      }

      #region Check input values
      // These checks run after the dialog, so an empty virtual directory name stops the install
      // here.
      if (string.IsNullOrEmpty(strTargetSite))
      {
        throw new InstallException("IIS Site name not specified.");
      }
       
      if (string.IsNullOrEmpty(strTargetVDir))
      {
        throw new InstallException("IIS Virtual directory name not specified.");
      }

      // Turns "/LM/W3SVC/1" into "W3SVC/1", the form used by the ADSI paths and by the site-index
      // parse.
      if (strTargetSite.StartsWith("/LM/"))
      {
        strTargetSite = strTargetSite.Substring(4);
      }
      #endregion
     
      #region IIS Metabase / Web Administration
      // Commit repeats this same dispatch, so its commit step matches the path that created the
      // pool.
      if (m_targetFixed == false)
      {
        if (UseMetabaseCompatibility())
        {
          MetabaseCompatibilityInstall(stateSaver);
        }
        else
        {
          WebAdministrationInstall(stateSaver);
        }
      }
      else
      {
        WebAdministrationInstallEx(stateSaver);
      }
      #endregion

      // Called last, only after the IIS configuration has succeeded.
      base.Install(stateSaver);
    }

    /// Performs installation configuration.
    ///
    /// <param name="savedState">An <see cref="T:System.Collections.IDictionary" /> that contains the application's persisted state.</param>
    public override void Commit(IDictionary savedState)
    {            
      // The script patch uses strTargetVDir and m_IsWCFService as Install left them; it is skipped
      // when TARGETDIR is absent.
      if (Context.Parameters.ContainsKey("TARGETDIR"))
      {
        strTargetDir = Context.Parameters["TARGETDIR"];
        ConfigureWebServiceUrl(strTargetDir, strTargetVDir, m_IsWCFService);
      }

      // StringDictionary returns null for a missing key, so strTargetDirWS can be null here.
      if (m_IsWCFService)
      {
        strTargetDirWS = Context.Parameters["TARGETDIRWS"];
      }
      else
      {
        strTargetDirWS = Context.Parameters["TARGETDIRWEBAPI"];
      }

      //check if target OS is x64
      m_IsTargetCPUX86 = !Environment.Is64BitOperatingSystem;

      // Re-read here, in the same way as Install, so the dispatch below uses the current
      // parameter.
      if (Context.Parameters.ContainsKey("targetFIXED"))
        m_targetFixed = Convert.ToBoolean(Context.Parameters["targetFIXED"]);

      if (strTargetSite.StartsWith("/LM/"))
      {
        strTargetSite = strTargetSite.Substring(4);
      }

      #region IIS Metabase / Web Administration
      if (m_targetFixed == false)
      {
        if (UseMetabaseCompatibility())
        {
          MetabaseCompatibilityCommit(savedState);
        }
        else
        {
          WebAdministrationCommit(savedState);
        }
      }
      else
      {
        WebAdministrationCommitEx(savedState);
      }
      #endregion

      // start the page provided
      try
      {
        // Failures to open the URL are ignored, so a missing browser or a bad URL does not fail
        // the commit.
        if (Context.Parameters.ContainsKey("URL"))
          Process.Start(Context.Parameters["URL"]);
      }
      catch
      {
        // do nothing, just exit
      }

      try
      {
        // Runs X86Support\VC_redist.x86.exe under the trimmed INSTALLDIR with quiet flags. For
        // example " C:\App " resolves to C:\App\X86Support\VC_redist.x86.exe. Any exception is
        // swallowed.
        if (Context.Parameters.ContainsKey("INSTALLDIR"))
          NativeMethods.StartProcess(Path.Combine(Path.Combine(Context.Parameters["INSTALLDIR"].Trim(), "X86Support"), "VC_redist.x86.exe"), "/install /quiet /norestart");
      }
      catch
      {
        // do nothing, just exit
      }

      base.Commit(savedState);
    }

    /// Performs uninstallation actions.
    ///
    /// <param name="savedState">An <see cref="T:System.Collections.IDictionary" /> that contains the application's persisted state.</param>
    public override void Uninstall(IDictionary savedState)
    {
      // Context is null-checked on each read; absent values fall back to whatever the statics
      // already hold.
      if (Context != null && Context.Parameters.ContainsKey("TARGETVDIR"))
      {
        strTargetVDir = Context.Parameters["TARGETVDIR"];
      }

      if (Context != null && Context.Parameters.ContainsKey("TARGETDIR"))
      {
        strTargetDir = Context.Parameters["TARGETDIR"];
      }

      if (Context != null && Context.Parameters.ContainsKey("targetFIXED"))
        m_targetFixed = Convert.ToBoolean(Context.Parameters["targetFIXED"]);

      //check if target OS is x64
      m_IsTargetCPUX86 = !Environment.Is64BitOperatingSystem;

      // In the non-fixed path only pools are recycled, and on IIS older than 7 nothing is done
      // here besides base.Uninstall.
      if (m_targetFixed == false)
      {
        if (UseMetabaseCompatibility() == false)
        {
          try
          {
            ServerManager manager = new ServerManager();
            // Matches every pool whose name starts with "IC", not only the one this class creates.
            var pools = manager.ApplicationPools.Where(c => c.Name.StartsWith("IC"));
            if (pools != null)
            {
              foreach (ApplicationPool appPool in pools)
              {
                // Recycling errors, like any other error in this block, are swallowed so uninstall
                // goes on.
                appPool.Recycle();
              }
            }
          }
          catch
          {
            //do nothing
          }
        }
      }
      else
      {
        try
        {
          ServerManager manager = new ServerManager();

          // Finds the sites that host an application at "/" + strTargetVDir. Only the first site's
          // first match is removed.
          var sites = manager.Sites.Where(s => s.Applications.Where(a => a.Path == "/" + strTargetVDir).Count() > 0);
          // The empty-name guard matters because "/" + "" is the root application's path, which
          // would otherwise be removed.
          if (sites != null && sites.Count() > 0 && !string.IsNullOrEmpty(strTargetVDir))
          {
            var apps = sites.First().Applications.Where(a => a.Path == "/" + strTargetVDir);
            if (apps != null && apps.Count() > 0)
            {
              sites.First().Applications.Remove(apps.First());
              // The removal is written before the pools are recycled.
              manager.CommitChanges();
            }
          }

          var pools = manager.ApplicationPools.Where(c => c.Name.StartsWith("IC"));
          if (pools != null)
          {
            foreach (ApplicationPool appPool in pools)
            {
              appPool.Recycle();
            }
          }
        }
        catch
        {
          //do nothing
        }
      }
     
      base.Uninstall(savedState);
    }

    #region "Web.config / JavaScript files modification methods"
    /// <summary>
    /// Patches seven example script files under mainTargetDir, each with the same call. A missing
    /// file only shows a message box and the rest continue; I/O errors inside WriteJavascriptFile
    /// propagate to Commit.
    /// </summary>
    private void ConfigureWebServiceUrl(string mainTargetDir, string targetVDir, bool isWCFService)
    {
      string filePath = Path.Combine(mainTargetDir, @"Examples\Web\Forms\CSharp\IC.Web.ImageEditor\Scripts\ImageEditor.js");
      if (File.Exists(filePath))
      {
        WriteJavascriptFile(filePath, targetVDir, isWCFService);
      }
      else
      {
        MessageBox.Show("File: " + filePath + " does not exists.");
      }

      filePath = Path.Combine(mainTargetDir, @"Examples\Web\Forms\VB\IC.Web.ImageEditor\Scripts\ImageEditor.js");
      if (File.Exists(filePath))
      {
        WriteJavascriptFile(filePath, targetVDir, isWCFService);
      }
      else
      {
        MessageBox.Show("File: " + filePath + " does not exists.");
      }

      filePath = Path.Combine(mainTargetDir, @"Examples\Web\MVC\CSharp\IC.Web.Mvc.ImageEditor\Scripts\ImageEditor.js");
      if (File.Exists(filePath))
      {
        WriteJavascriptFile(filePath, targetVDir, isWCFService);
      }
      else
      {
        MessageBox.Show("File: " + filePath + " does not exists.");
      }

      filePath = Path.Combine(mainTargetDir, @"Examples\Web\MVC\VB\IC.Web.Mvc.ImageEditor\Scripts\ImageEditor.js");
      if (File.Exists(filePath))
      {
        WriteJavascriptFile(filePath, targetVDir, isWCFService);
      }
      else
      {
        MessageBox.Show("File: " + filePath + " does not exists.");
      }

      // Both the TypeScript source and its compiled dist output are patched, so they stay in
      // agreement.
      filePath = Path.Combine(mainTargetDir, @"Examples\Web\TypeScript\src\ImageEditor.ts");
      if (File.Exists(filePath))
      {
        WriteJavascriptFile(filePath, targetVDir, isWCFService);
      }
      else
      {
        MessageBox.Show("File: " + filePath + " does not exists.");
      }

      filePath = Path.Combine(mainTargetDir, @"Examples\Web\TypeScript\dist\ImageEditor.js");
      if (File.Exists(filePath))
      {
        WriteJavascriptFile(filePath, targetVDir, isWCFService);
      }
      else
      {
        MessageBox.Show("File: " + filePath + " does not exists.");
      }

      filePath = Path.Combine(mainTargetDir, @"Examples\Web\Core\CSharp\IC.Web.Core.ImageEditor\wwwroot\Scripts\ImageEditor.js");
      if (File.Exists(filePath))
      {
        WriteJavascriptFile(filePath, targetVDir, isWCFService);
      }
      else
      {
        MessageBox.Show("File: " + filePath + " does not exists.");
      }
    }

    /// <summary>
    /// Reads the whole file, fills the virtual directory into the commented-out URL lines,
    /// uncomments the first one that fits the service type, then writes every line back.
    /// </summary>
    private void WriteJavascriptFile(string filePath, string targetVDir, bool isWCFService)
    {
      string[] fileLines = File.ReadAllLines(filePath);

      for (int i = 0; i < fileLines.Length; i++)
      {
        // Only tabs are stripped for this prefix test, so a line indented with spaces does not
        // match.
        if (fileLines[i].Replace("\t", "").StartsWith("//var _webServiceURL")  || 
            fileLines[i].Replace("\t", "").StartsWith("//var webServiceURL")    ||
            fileLines[i].Replace("\t", "").StartsWith("//this.webServiceURL"))
        {         
          // string.Format puts targetVDir into "{0}". For example, with "ImageEditor", //var
          // _webServiceURL = "/{0}/Service.svc"; becomes //var _webServiceURL =
          // "/ImageEditor/Service.svc";. Other braces on the line would make Format throw.
          fileLines[i] = string.Format(fileLines[i], targetVDir);

          // A WCF service needs a line ending in .svc"; and anything else needs one ending in
          // api";. The break after the first hit means at most one line is uncommented, and later
          // candidate lines keep their placeholder.
          if (isWCFService == true && fileLines[i].EndsWith(".svc\";"))
          {
            // Every "//var" on the line loses its slashes, not only the leading one.
            fileLines[i] = fileLines[i].Replace("//var", "var").Replace("//this.webServiceURL", "this.webServiceURL");
            break;
          }
          else if (isWCFService == false && fileLines[i].EndsWith("api\";"))
          {
            fileLines[i] = fileLines[i].Replace("//var", "var").Replace("//this.webServiceURL", "this.webServiceURL");
            break;
          }          
        }
      }

      // The file is rewritten even when no line matched.
      File.WriteAllLines(filePath, fileLines);
    }
    #endregion

    #region "IIS Metabase configuration"
    /// Performs installation configuration, without Web Administration.
    ///
    /// <param name="stateSaver">An <see cref="T:System.Collections.IDictionary" /> object used to save installation state information.</param>
    public void MetabaseCompatibilityInstall(IDictionary stateSaver)
    {
      // Any failure, including a missing metabase feature, is rethrown as an InstallException with
      // the inner message appended.
      try
      {
        //handling the metadata compatibility
        MCCreateAppPool("IIS://" + strServer + "/W3SVC/AppPools", strAppPoolName);
      }
      catch (Exception ex)
      {
        //could not handle the metabase compatibility
        throw new InstallException("The IIS Metabase and IIS 6 configuration compatibility is required by this installation package.\r\nPlease turn this windows feature on.\r\n" + ex.Message);
      }
    }

    /// Performs installation configuration, without Web Administration.
    ///
    /// <param name="savedState">An <see cref="T:System.Collections.IDictionary" /> that contains the application's persisted state.</param>
    public void MetabaseCompatibilityCommit(IDictionary savedState)
    {
      // Assigns the pool to the virtual directory, then writes the policy file into the physical
      // path of the site root.
      try
      {
        MCAssignApplicationPool(strAppPoolName);
        string sitePath = string.Format("IIS://{0}/{1}/root", strServer, strTargetSite);
       
        if (DirectoryEntry.Exists(sitePath))
        {
          using (DirectoryEntry entry = new DirectoryEntry(sitePath))
          {
            if (entry.Properties["Path"].Value != null)
            {
              //insert a "clientaccesspolicy.xml" file in the IIS application root
              SetClientAccessPolicyFile(entry.Properties["Path"].Value.ToString());
            }
          }        
        }
      }
      catch (Exception exc)
      {
        throw exc;
      }
    }

    /// <summary>
    /// Creates the pool only when the path ends with /W3SVC/AppPools and no pool of that name
    /// exists, so an existing pool keeps its settings. Every error, including its own path check,
    /// is rewrapped as a plain Exception carrying only the message.
    /// </summary>
    public void MCCreateAppPool(string strMetabasePath, string strAppPoolName)
    {
      try
      {
        //make sure our path is correct...
        if (strMetabasePath.EndsWith("/W3SVC/AppPools"))
        {
          //make sure token does not exist yet....

          if (!MCAppPoolExists(strMetabasePath, strAppPoolName))
          {
            DirectoryEntry newAppPool;
            DirectoryEntry newAppPools;

            //first create the app pool, then configure the app pool
            newAppPools = new DirectoryEntry(strMetabasePath);
            // Each property below is set only if the schema has it and it already holds a value;
            // otherwise the default stays.
            newAppPool = newAppPools.Children.Add(strAppPoolName, "IIsApplicationPool");

            if (newAppPool.Properties.Contains("AppPoolIdentityType"))
            {
              if (newAppPool.Properties["AppPoolIdentityType"].Count > 0)
              {
                newAppPool.Properties["AppPoolIdentityType"][0] = 2;
              }
            }
           
            if (newAppPool.Properties.Contains("AppPoolState"))
            {
              if (newAppPool.Properties["AppPoolState"].Count > 0)
              {
                newAppPool.Properties["AppPoolState"][0] = 2;
              }
            }
            
            if (newAppPool.Properties.Contains("AppPoolAutoStart"))
            {
              if (newAppPool.Properties["AppPoolAutoStart"].Count > 0)
              {
                newAppPool.Properties["AppPoolAutoStart"][0] = true;
              }
            }

            if (newAppPool.Properties.Contains("ManagedRuntimeVersion"))
            {
              if (newAppPool.Properties["ManagedRuntimeVersion"].Count > 0)
              {
                newAppPool.Properties["ManagedRuntimeVersion"][0] = "v4.0";
              }
            }

            //check if target OS is x64
            m_IsTargetCPUX86 = !Environment.Is64BitOperatingSystem;

            // True on a 32-bit OS and false on a 64-bit one, matching the ServerManager branch.
            if (newAppPool.Properties.Contains("enable32BitAppOnWin64"))
            {
              if (newAppPool.Properties["enable32BitAppOnWin64"].Count > 0)
              {
                if (m_IsTargetCPUX86)
                {
                  newAppPool.Properties["enable32BitAppOnWin64"][0] = true;
                }
                else
                {
                  newAppPool.Properties["enable32BitAppOnWin64"][0] = false;
                }
              }
            }
            
            if (newAppPool.Properties.Contains("ManagedPipelineMode"))
            {
              if (newAppPool.Properties["ManagedPipelineMode"].Count > 0)
              {
                newAppPool.Properties["ManagedPipelineMode"][0] = 0;
              }
            }
            
            // Nothing is saved to the metabase until this call.
            newAppPool.CommitChanges();
          }
        }
        else
          throw new Exception("Application pools can only be created in the */W3SVC/AppPools node.");
      }
      catch (Exception e)
      {
        throw new Exception("Failed in CreateAppPool with the following exception: " + e.Message);
      }
    }

    // Does the App Pool exist?
    private bool MCAppPoolExists(string strMetabasePath, string strAppPoolName)
    {
      strMetabasePath = strMetabasePath + "/" + strAppPoolName;
      bool exists = false;

      if (DirectoryEntry.Exists(strMetabasePath))
        exists = true;

      return exists;
    }

    // Assign the specified Application Pool
    private void MCAssignApplicationPool(string appPool)
    {
      try
      {
        string sitePath = string.Format("IIS://{0}/{1}/Root/{2}", strServer, strTargetSite, strTargetVDir);
        using (DirectoryEntry node = new DirectoryEntry(sitePath))
        {
          if (node.Properties.Contains("AppPoolId"))
          {
            node.Properties["AppPoolId"].Value = appPool;
            node.CommitChanges();
            node.Close();
          }
        }
      }
      catch (Exception exc)
      {
        throw exc;
      }
    }
    #endregion

    #region "IIS Web Administration configuration"
    /// <summary>
    /// Finds the pool by exact name or adds it, then overwrites its identity, auto start, v4.0
    /// runtime, bitness and Integrated pipeline, even for an existing pool.
    /// </summary>
    public void WebAdministrationInstall(IDictionary stateSaver)
    {
      //ApplicationPool
      try
      {
        ServerManager serverManager = new ServerManager();

        //Locate on AppPools
        var appPools = serverManager.ApplicationPools.Where(c => c.Name == strAppPoolName);
        ApplicationPool appPool = null;
        if (appPools != null && appPools.Count() > 0)
        {
          appPool = appPools.First();
        }
        else
        {
          serverManager.ApplicationPools.Add(strAppPoolName);
          // After Add, the pool is fetched again from the collection by name.
          appPool = serverManager.ApplicationPools[strAppPoolName];
        }

        if (appPool != null)
        {
          appPool.ProcessModel.IdentityType = ProcessModelIdentityType.NetworkService;
          appPool.AutoStart = true;
          appPool.ManagedRuntimeVersion = "v4.0";

          //check if target OS is x64
          m_IsTargetCPUX86 = !Environment.Is64BitOperatingSystem;
          if (m_IsTargetCPUX86)
          {
            appPool.Enable32BitAppOnWin64 = true;
          }
          else
          {
            appPool.Enable32BitAppOnWin64 = false;
          }
          appPool.ManagedPipelineMode = ManagedPipelineMode.Integrated;
        }
        // A single CommitChanges saves both the creation and the settings.
        serverManager.CommitChanges();
      }
      catch (Exception ex)
      {
        throw new InstallException("On error occurred executing the configuration.\r\n " + ex.Message);
      }
    }

    /// <summary>
    /// Same find-or-add as WebAdministrationInstall. For a core app it sets an empty runtime
    /// version (no managed code) and AlwaysRunning start mode.
    /// </summary>
    public void WebAdministrationInstallEx(IDictionary stateSaver)
    {
      //ApplicationPool
      try
      {
        // Repeats the name switch from Install, so a direct call still targets the core pool.
        if (m_IsTargetCoreApp == true)
        {
          strAppPoolName = "IC ASP.NET CORE";
        }

        ServerManager serverManager = new ServerManager();

        //Locate on AppPools
        var appPools = serverManager.ApplicationPools.Where(c => c.Name == strAppPoolName);
        ApplicationPool appPool = null;
        if (appPools != null && appPools.Count() > 0)
        {
          appPool = appPools.First();
        }
        else
        {
          serverManager.ApplicationPools.Add(strAppPoolName);
          appPool = serverManager.ApplicationPools[strAppPoolName];
        }

        if (appPool != null)
        {
          appPool.ProcessModel.IdentityType = ProcessModelIdentityType.NetworkService;
          appPool.AutoStart = true;
          if (m_IsTargetCoreApp == false)
          {
            appPool.ManagedRuntimeVersion = "v4.0";
          }
          else
          {
            appPool.ManagedRuntimeVersion = "";
            appPool.StartMode = StartMode.AlwaysRunning;
          }          

          //check if target OS is x64
          m_IsTargetCPUX86 = !Environment.Is64BitOperatingSystem;
          if (m_IsTargetCPUX86)
          {
            appPool.Enable32BitAppOnWin64 = true;
          }
          else
          {
            appPool.Enable32BitAppOnWin64 = false;
          }
          appPool.ManagedPipelineMode = ManagedPipelineMode.Integrated;
        }
        serverManager.CommitChanges();
      }
      catch (Exception ex)
      {
        throw new InstallException("On error occurred executing the configuration.\r\n " + ex.Message);
      }
    }

    /// <summary>
    /// Needs both the application at "/" + strTargetVDir and the pool to exist already; this path
    /// does not create the application and throws if either is missing.
    /// </summary>
    public void WebAdministrationCommit(IDictionary savedState)
    {
      #region "IIS Configuration with Web Administration"
      try
      {
        // "W3SVC/1" splits into "W3SVC" and "1", giving index 0. The parse runs even when a site
        // ID is set, so a strTargetSite without a slash fails here either way.
        int wsIndex = Convert.ToInt32(strTargetSite.Split(Convert.ToChar("/"))[1]) - 1;
        ServerManager serverManager = new ServerManager();
        // First throws when no site has the chosen ID.
        Site site = lngTargetSiteID != -1 ? serverManager.Sites.First(s => s.Id == lngTargetSiteID) : serverManager.Sites[wsIndex];

        //Locate on Apps with name
        var apps = site.Applications.Where(a => a.Path == "/" + strTargetVDir);
        if (apps != null && apps.Count() > 0)
        {
          var appPools = serverManager.ApplicationPools.Where(c => c.Name == strAppPoolName);
          ApplicationPool appPool = null;
          if (appPools != null && appPools.Count() > 0)
          {
            appPool = appPools.First();

            //assign to Application Pool
            Microsoft.Web.Administration.Application app = apps.First();
            app.ApplicationPoolName = appPool.Name;
            // Environment variables are expanded. For example %SystemDrive%\inetpub\wwwroot
            // becomes C:\inetpub\wwwroot. The policy file is written before the configuration is
            // committed.
            SetClientAccessPolicyFile(System.Environment.ExpandEnvironmentVariables(site.Applications["/"].VirtualDirectories["/"].PhysicalPath));
            serverManager.CommitChanges();
          }
          else
          {
            throw new InstallException("Application pool not found on the configured web application.");
          }
        }
        else
          throw new InstallException("Web application not found on the selected Web Site.");
      }
      catch (Exception ex)
      {
        throw ex;
      }
      #endregion    
    }

    /// <summary>
    /// With no site ID, picks the first started site that has an http or https binding on port 80;
    /// otherwise picks the site by ID. It then adds the application if it is absent and assigns the
    /// pool.
    /// </summary>
    public void WebAdministrationCommitEx(IDictionary savedState)
    {
      #region "IIS Configuration with Web Administration"
      try
      {
        ServerManager serverManager = new ServerManager();

        //Get the web site
        var sites = serverManager.Sites;        
        Microsoft.Web.Administration.Site site = null;

        if (lngTargetSiteID == -1)
        { 
          var webSites = sites.Where(s => s.State == ObjectState.Started && 
                                        s.Bindings.Where(b => (b.Protocol == "http" || b.Protocol == "https") && b.EndPoint.Port == 80).Count() > 0);
          if (webSites == null || webSites.Count() == 0)
          {
            throw new InstallException("Error locating the default web site port 80.");
          }

          site = webSites.First();
        }
        else
        {
          var webSites = sites.Where(s => s.Id == lngTargetSiteID);
          if (webSites == null || webSites.Count() == 0)
          {
            throw new InstallException("Error locating the selected web site.");
          }

          site = webSites.First();
        }

        var apps = site.Applications.Where(a => a.Path == "/" + strTargetVDir);
        if (apps == null || apps.Count() == 0)
        {
          // The application is added only in memory, pointing at strTargetDirWS; CommitChanges
          // below persists it.
          site.Applications.Add("/" + strTargetVDir, strTargetDirWS);
        }
        
        //Locate on Apps with name
        apps = site.Applications.Where(a => a.Path == "/" + strTargetVDir);
        // The re-query finds the application just added, so the else branch is reached only if Add
        // had no effect.
        if (apps != null && apps.Count() > 0)
        {
          var appPools = serverManager.ApplicationPools.Where(c => c.Name == strAppPoolName);
          ApplicationPool appPool = null;
          if (appPools != null && appPools.Count() > 0)
          {
            appPool = appPools.First();

            //assign to Application Pool
            Microsoft.Web.Administration.Application app = apps.First();
            app.ApplicationPoolName = appPool.Name;
            // Unlike WebAdministrationCommit, a site without a root application skips the policy
            // file instead of failing.
            if (site.Applications["/"] != null)
            {
              SetClientAccessPolicyFile(System.Environment.ExpandEnvironmentVariables(site.Applications["/"].VirtualDirectories["/"].PhysicalPath));
            }            
            serverManager.CommitChanges();
          }
          else
          {
            throw new InstallException("Application pool not found on the configured web application.");
          }
        }
        else
          throw new InstallException("Web application not found on the selected Web Site.");
      }
      catch (Exception ex)
      {
        throw ex;
      }
      #endregion    
    }
    #endregion

    #region "Helper methods"
    /// <summary>
    /// Any IIS version below 7 takes the ADSI metabase path.
    /// </summary>
    private bool UseMetabaseCompatibility()
    {
      if (InternetInformationServicesDetection.IISInstalledVersion >= IISFullVersion.IIS7)
        return false;
      else
        return true;
    }

    /// <summary>
    /// Copies the embedded resource to Path\clientaccesspolicy.xml. FileMode.CreateNew makes an
    /// existing file raise an IOException, which is swallowed, so an existing policy file is kept.
    /// Any other failure is swallowed as well.
    /// </summary>
    private static void SetClientAccessPolicyFile(string Path)
    {
      //Insert clientaccesspolicy.xml file in the application root, prevents penetration test flagging
      //http://msdn.microsoft.com/en-us/library/cc197955.aspx
      try
      {
        // The parameter named Path hides System.IO.Path inside this method.
        Path += "\\clientaccesspolicy.xml";
                
        Stream response = Assembly.GetExecutingAssembly().GetManifestResourceStream("CyraNia.Installer.CustomActions.clientaccesspolicy.xml");        

        byte[] bytebuffer = new byte[response.Length];
        // The whole resource is read in one call, with its length converted to int.
        response.Read(bytebuffer, 0, Convert.ToInt32(response.Length));

        FileStream responseWrite = new FileStream(Path, FileMode.CreateNew, FileAccess.Write);
        responseWrite.Write(bytebuffer, 0, bytebuffer.Length);
        responseWrite.Flush();
        responseWrite.Close();
        response.Dispose();
        response = null;
      }
      catch
      {

      }
    }
    #endregion

    #region "Find window method"
    /// <summary>
    /// Wraps whatever handle the caption lookup returns, so it can be passed as the owner for
    /// ShowDialog.
    /// </summary>
    public static WindowWrapper FindWindow(string windowName)
    {
      IntPtr hwnd = SafeNativeMethods.FindWindowByCaption(IntPtr.Zero, windowName);
      return new WindowWrapper(hwnd);
    }
    #endregion



  }
}
