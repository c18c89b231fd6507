using System;
using System.Configuration.Install;
using System.Windows.Forms;

using Microsoft.Web.Administration;

namespace CyraNia.Installer.CustomActions.Dialogs
{
  /// <summary>
  /// IIS configuration dialog of the setup: the web site and virtual directory of the imaging
  /// service, and whether that service is the WCF or the Web API one.
  /// </summary>
  public partial class frmIISSetup : Form
  {
    /// <summary>
    /// Defaults come from the installer's TARGETVDIR and ISWCFSERVICE parameters.
    /// </summary>
    public frmIISSetup(InstallContext context)
    {
      InitializeComponent();

      picSetup.Image = Properties.Resources.SetupProject;

      if (context.Parameters.ContainsKey("TARGETVDIR"))
        txtVirtualDirectory.Text = context.Parameters["TARGETVDIR"];

      if (context.Parameters.ContainsKey("ISWCFSERVICE"))
        rbWCFService.Checked = Convert.ToBoolean(context.Parameters["ISWCFSERVICE"]);
    }

    /// <summary>
    /// Why the dialog was not confirmed.
    /// </summary>
    public string Message
    {
      get { return "IIS configuration was cancelled by the user."; }
    }

    /// <summary>
    /// Id of the chosen web site, or -1 when none is chosen.
    /// </summary>
    public long WebSiteID
    {
      get
      {
        Site site = cboWebSite.SelectedItem as Site;
        return site != null ? site.Id : -1;
      }
    }

    public string VirtualDirectory
    {
      get { return txtVirtualDirectory.Text.Trim(); }
    }

    public bool IsWCFService
    {
      get { return rbWCFService.Checked; }
    }

    private void frmIISSetup_Load(object sender, EventArgs e)
    {
      // The web sites are listed from IIS 7 and later; without them none is chosen.
      try
      {
        foreach (Site site in new ServerManager().Sites)
        {
          cboWebSite.Items.Add(site);
        }
      }
      catch
      {
        // no IIS configuration: leave the list empty
      }

      if (cboWebSite.Items.Count > 0)
        cboWebSite.SelectedIndex = 0;
    }
  }
}
