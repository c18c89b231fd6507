using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Drawing;
using System.ComponentModel;
using Designers;
using CyraNia.Environment;
using System.Security.Permissions;
using System.Web;

namespace CyraNia.Web.Imaging;

/// <summary>
/// Represents 2d barcoder server control.
/// </summary>
[AspNetHostingPermission(SecurityAction.InheritanceDemand, Level = AspNetHostingPermissionLevel.Minimal)]
[AspNetHostingPermission(SecurityAction.Demand,Level=AspNetHostingPermissionLevel.Minimal)]
[ToolboxBitmap(typeof(ImgBarCoder), "ImgBarCoder.ico")]
[Description("CyraNia Image BarCoder Component.")]
[Designer(typeof(ImgBarCoderDesigner))]
[ToolboxData("<{0}:ImgBarCoder runat=server></{0}:ImgBarCoder>")]
public class ImgBarCoder : Control,IScriptControl
{

    /// <summary>
    /// Web service url.
    /// </summary>
    [DefaultValue("")]
    [Description("Gets or sets the web service url.")]
    [Category("ImgBarCoder")]
    public string WebServiceUrl { get; set; }

    /// <summary>
    /// On encode started client event.
    /// </summary>
    [DefaultValue("")]
    [Description("Gets or sets the client barcode encode started event.")]
    [Category("ImgBarCoder Client Events")]
    public string OnEncodeStarted { get; set; }

    /// <summary>
    /// On encode finished client event.
    /// </summary>
    [DefaultValue("")]
    [Description("Gets or sets the client barcode encode finished event.")]
    [Category("ImgBarCoder Client Events")]
    public string OnEncodeFinished { get; set; }

    /// <summary>
    /// On request started client event.
    /// </summary>
    [DefaultValue("")]
    [Description("Gets or sets the client request started event.")]
    [Category("ImgBarCoder Client Events")]
    public string OnRequestStarted { get; set; }

    /// <summary>
    /// On request finished client event.
    /// </summary>
    [DefaultValue("")]
    [Description("Gets or sets the client request finished event.")]
    [Category("ImgBarCoder Client Events")]
    public string OnRequestFinished { get; set; }

    /// <summary>
    /// On error occurred event.
    /// </summary>
    [DefaultValue("")]
    [Description("Gets or sets the client error occurred event.")]
    [Category("ImgBarCoder Client Events")]
    public string OnErrorOccurred { get; set; }

    #region internal License provider
    /// <summary>
    /// Licence provider nested in the control. GetLicense always returns null, so a caller that
    /// asks for this provider gets no licence object and no exception.
    /// </summary>
    internal class BarCoderLicenseProvider : LicenseProvider
    {
        LicenseContext lic;
        Type type;
        ApplicationSecurity security;
        /// <summary>
        /// Starts as null and is never assigned here, so reading it before it is set gives null.
        /// </summary>
        BarCoderLicense lcns = null;

        public override License GetLicense(LicenseContext context, Type type, object instance, bool allowException)
        {

            return null;
        }

        /// <summary>
        /// Always returns true, whatever the usage mode.
        /// </summary>
        bool StateCheck(LicenseUsageMode mode)
        {
            

            return true;

        }

    }

    /// <summary>
    /// Licence data kept through internal getter and setter pairs instead of properties, so only
    /// code in this assembly can read or change the state.
    /// </summary>
    internal class BarCoderLicense : License
    {
        internal BarCoderLicense()
        {

        }

        internal BarCoderLicense(string key)
        {
           
        }


        /// <summary>
        /// Always an empty string, whichever constructor was used. The key passed to the string
        /// constructor is not stored.
        /// </summary>
        public override string LicenseKey
        {
            get
            {
                return "";
            }
        }

        private string licensee;
        private string licenseData;
        private bool isLicenseValid;
        /// <summary>
        /// Trial mode and validity are separate flags. Both default to false until their setters
        /// are called.
        /// </summary>
        private bool isTrialMode;

        internal string GetLicensee() => licensee;

        internal void SetLicensee(string value) => licensee = value;

        internal string GetLicenseData() => licenseData;

        internal void SetLicenseData(string value) => licenseData = value;

        internal bool GetIsLicenseValid() => isLicenseValid;

        internal void SetIsLicenseValid(bool value) => isLicenseValid = value;

        internal bool GetIsTrialMode() => isTrialMode;

        internal void SetIsTrialMode(bool value) => isTrialMode = value;

        /// <summary>
        /// Nothing to release, since the licence holds only strings and flags.
        /// </summary>
        public override void Dispose()
        {

        }
    }

    #endregion

    #region Constructors
    public ImgBarCoder()
    {
        
    }
    #endregion

    #region Private Fields
    /// <summary>
    /// Stays null unless code in this class assigns it. Nothing shown here sets it.
    /// </summary>
    private BarCoderLicense licence = null;
    private string code;
    private string configuration;
    #endregion


    #region overriden methods
    /// <summary>
    /// Does not call the base method, so the work Control.OnPreRender would do for this control is
    /// skipped.
    /// </summary>
    protected override void OnPreRender(EventArgs e)
    {
       
    }

    /// <summary>
    /// Writes nothing, so the control adds no markup to the page at run time.
    /// </summary>
    protected override void Render(HtmlTextWriter writer)
    {


    }


    #endregion

    #region IScriptControl


    /// <summary>
    /// Returns null rather than an empty sequence. Any code that enumerates the result must check
    /// for null first.
    /// </summary>
    public IEnumerable<ScriptDescriptor> GetScriptDescriptors()
    {

        return null;
    }


    /// <summary>
    /// Returns null like GetScriptDescriptors, so no script references are supplied.
    /// </summary>
    public IEnumerable<ScriptReference> GetScriptReferences()
    {
        return null;
    }




    #endregion



}
