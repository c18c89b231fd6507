/*
 * Client-side barcode control for ASP.NET AJAX that writes no markup of its own and instead hands
 * the page's ScriptManager what it needs to build a client component. In PreRender the control
 * registers itself as a script control. During Render it registers its descriptors. The
 * ScriptManager then calls GetScriptReferences to load the embedded script and
 * GetScriptDescriptors to create the client object with the service url and client handler names.
 * The nested license classes hold licence state through internal get and set method pairs.
 */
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
    internal class BarCoderLicenseProvider : LicenseProvider
    {
        LicenseContext lic;
        Type type;
        ApplicationSecurity security;
        BarCoderLicense lcns = null;

        public override License GetLicense(LicenseContext context, Type type, object instance, bool allowException)
        {

            return null;
        }

        bool StateCheck(LicenseUsageMode mode)
        {
            

            return true;

        }

    }

    internal class BarCoderLicense : License
    {
        internal BarCoderLicense()
        {

        }

        internal BarCoderLicense(string key)
        {
           
        }


        public override string LicenseKey
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// These fields change only through the internal Get/Set method pairs below; neither
        /// constructor assigns them.
        /// </summary>
        private string licensee;
        private string licenseData;
        private bool isLicenseValid;
        private bool isTrialMode;

        internal string GetLicensee() => licensee;

        internal void SetLicensee(string value) => licensee = value;

        internal string GetLicenseData() => licenseData;

        internal void SetLicenseData(string value) => licenseData = value;

        internal bool GetIsLicenseValid() => isLicenseValid;

        internal void SetIsLicenseValid(bool value) => isLicenseValid = value;

        internal bool GetIsTrialMode() => isTrialMode;

        internal void SetIsTrialMode(bool value) => isTrialMode = value;

        public override void Dispose()
        {

        }
    }

    #endregion

    #region Constructors
    /// <summary>
    /// The page parser needs a parameterless constructor to create the control from its ToolboxData
    /// tag.
    /// </summary>
    public ImgBarCoder()
    {
        
    }
    #endregion

    #region Private Fields
    private BarCoderLicense licence = null;
    private string code;
    private string configuration;
    #endregion


    #region overriden methods
    /// <summary>
    /// Registers the control with the page's ScriptManager, which then asks for its script
    /// references and descriptors.
    /// </summary>
    protected override void OnPreRender(EventArgs e)
    {
        // Calling the base first raises the PreRender event for page handlers before the control
        // registers.
        base.OnPreRender(e);
        // Without a ScriptManager on the page the control is skipped quietly and gets no client
        // behaviour. ScriptManager requires this registration to happen before
        // RegisterScriptDescriptors is called in Render.
        if (ScriptManager.GetCurrent(Page) != null)
            ScriptManager.GetCurrent(Page).RegisterScriptControl(this);
    }

    /// <summary>
    /// Writes nothing, so the control adds no markup to the page at run time; the descriptors
    /// are registered while the page renders.
    /// </summary>
    protected override void Render(HtmlTextWriter writer)
    {
        // Base Render is not called, so nothing is written for this control. The guard matches
        // OnPreRender, so either both registrations happen or neither does.
        if (ScriptManager.GetCurrent(Page) != null)
            ScriptManager.GetCurrent(Page).RegisterScriptDescriptors(this);
    }


    #endregion

    #region IScriptControl


    /// <summary>
    /// One descriptor: the service url and the client handlers that are set.
    /// </summary>
    public IEnumerable<ScriptDescriptor> GetScriptDescriptors()
    {
        // The type name must match the client class defined in the embedded script. ClientID ties
        // the client component to this control's id on the page.
        ScriptControlDescriptor descriptor = new ScriptControlDescriptor("CyraNia.Web.Imaging.ImgBarCoder", ClientID);
        // Values left null or empty are not added, so the client keeps its own defaults. For
        // example, setting only OnErrorOccurred="showErr" yields a descriptor with one event and
        // no url.
        if (!string.IsNullOrEmpty(WebServiceUrl))
            descriptor.AddProperty("webServiceUrl", WebServiceUrl);
        // Each handler value names a client function, and AddEvent wires that function to the
        // client component's event of the given name.
        if (!string.IsNullOrEmpty(OnEncodeStarted))
            descriptor.AddEvent("onEncodeStarted", OnEncodeStarted);
        if (!string.IsNullOrEmpty(OnEncodeFinished))
            descriptor.AddEvent("onEncodeFinished", OnEncodeFinished);
        if (!string.IsNullOrEmpty(OnRequestStarted))
            descriptor.AddEvent("onRequestStarted", OnRequestStarted);
        if (!string.IsNullOrEmpty(OnRequestFinished))
            descriptor.AddEvent("onRequestFinished", OnRequestFinished);
        if (!string.IsNullOrEmpty(OnErrorOccurred))
            descriptor.AddEvent("onErrorOccurred", OnErrorOccurred);
        // Because of yield this method is an iterator, so the descriptor is built only when
        // ScriptManager enumerates it, reading the property values at that moment.
        yield return descriptor;
    }


    /// <summary>
    /// The embedded client script of this control's assembly.
    /// </summary>
    public IEnumerable<ScriptReference> GetScriptReferences()
    {
        // The name must equal the manifest name of the script embedded in this assembly. The
        // assembly's full name tells ScriptManager where to load the script from.
        return new ScriptReference[] { new ScriptReference("CyraNia.Web.Imaging.ImgBarCoder.js", typeof(ImgBarCoder).Assembly.FullName) };
    }




    #endregion



}
