/*
 * Renders an ASP.NET AJAX script control as an empty div that a client-side script component fills
 * in. The div carries the client id, an optional CSS class and an inline border and size style.
 * The constructor checks the licence through System.ComponentModel.LicenseManager, which finds
 * ThumbnailsLicenseProvider through the class's LicenseProvider attribute. The provider builds and
 * caches a ThumbnailsLicense. Client event settings live in ViewState, while the web service URL,
 * CSS class and layout style live in plain fields. With a ScriptManager on the page, the control
 * registers itself during PreRender and then its descriptors during Render, and that order is
 * required.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using CyraNia.Environment;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.Web.UI.Design;
using System.Security.Permissions;
using System.Drawing;
using System.ComponentModel.Design.Serialization;
using System.Reflection;
using System.Web;

namespace CyraNia.Web.Imaging
{
    // CyraNia.Environment also holds a global namespace LicenseManager (its licence-service proxy).
    using LicenseManager = System.ComponentModel.LicenseManager;

    [
    ToolboxData("<{0}:ImgThumbnails runat=server></{0}:ImgThumbnails>"),
    Description("CyraNia Image Thumbnails Component."),
    Designer(typeof(Designers.ImgThumbnailsDesigner)),
    AspNetHostingPermission(SecurityAction.InheritanceDemand, Level = AspNetHostingPermissionLevel.Minimal),
    AspNetHostingPermission(SecurityAction.Demand, Level = AspNetHostingPermissionLevel.Minimal),
    ToolboxBitmap(typeof(CyraNia.Web.Imaging.ImgThumbnails), "ImgThumbnails.ico"),
    LicenseProvider(typeof(ImgThumbnails.ThumbnailsLicenseProvider))
    ]
    public partial class ImgThumbnails : System.Web.UI.Control, IScriptControl
    {
	    /// <summary>
	    /// Licence source for ImgThumbnails, reached only through LicenseManager.Validate in the
	    /// control's constructor.
	    /// </summary>
	    internal class ThumbnailsLicenseProvider : LicenseProvider
	    {
		    /// <summary>
		    /// The context and type from the last GetLicense call; together they decide whether the
		    /// cached licence is reused.
		    /// </summary>
		    private LicenseContext context;
		    private Type type;
		    private ApplicationSecurity applicationSecurity;
		    private ThumbnailsLicense license;

		    /// <summary>
		    /// The instance and allowExceptions arguments are not read. The result depends only on
		    /// the context and type pair.
		    /// </summary>
		    public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
		    {
			    // A new licence and security object are built only when the context or type
			    // differs from the last call. Repeated calls with the same pair return the same
			    // ThumbnailsLicense instance.
			    if (this.type != type || this.context != context)
			    {
				    this.context = context;
				    this.type = type;
				    // GetType() here is the provider's own type, so the name passed in is that of
				    // the assembly holding this control.
				    this.applicationSecurity = new ApplicationSecurity(GetType()
                                                                        .Assembly.FullName);
				    this.license = new ThumbnailsLicense();
			    }
			    // The result is never null, so LicenseManager.Validate never throws a
			    // LicenseException for this provider.
			    return license;
		    }

		    private bool ValidateLicense(LicenseUsageMode usageMode)
		    {
			    return true;
		    }
	    }

	    /// <summary>
	    /// Licence object that holds owner, product, trial and expired values. Nothing in either
	    /// constructor sets them, so they start as null, null, false and false until the internal
	    /// setters are called.
	    /// </summary>
	    internal class ThumbnailsLicense : License
	    {
		    private string owner;
		    private string product;
		    private bool trial;
		    private bool expired;

		    internal ThumbnailsLicense()
		    {
		    }
		    internal ThumbnailsLicense(string strLic)
		    {
		    }
		    public override string LicenseKey
		    {
			    get
			    {
				    return string.Empty;
			    }
		    }
		    internal string GetOwner()
		    {
			    return owner;
		    }
		    internal void SetOwner(string value)
		    {
			    owner = value;
		    }
		    internal string GetProduct()
		    {
			    return product;
		    }
		    internal void SetProduct(string value)
		    {
			    product = value;
		    }
		    internal bool IsTrial()
		    {
			    return trial;
		    }
		    internal void SetTrial(bool value)
		    {
			    trial = value;
		    }
		    internal bool IsExpired()
		    {
			    return expired;
		    }
		    internal void SetExpired(bool value)
		    {
			    expired = value;
		    }
		    /// <summary>
		    /// Whether the licence holds: a key that is neither trial nor expired.
		    /// </summary>
		    internal bool CheckLicense()
		    {
			    return !string.IsNullOrEmpty(LicenseKey) && !trial && !expired;
		    }
    /// <summary>
    /// License.Dispose is abstract, so this override has to exist. The class holds no resources to
    /// release.
    /// </summary>
    public override void Dispose()
        {
        }
    }
	#region " Members "
	/// <summary>
	/// Holds the result of the constructor's licence check, cast down from the base License type.
	/// </summary>
	private ThumbnailsLicense license;
	/// <summary>
	/// A plain field rather than ViewState, so it holds only a value set during the current
	/// request, such as one set from markup.
	/// </summary>
	private string _serverUrl = null;
	/// <summary>
	/// Created on first use through InnerStyle; the Border and Size properties write into it.
	/// </summary>
	private System.Web.UI.WebControls.Style _innerStyle = null;
	private string _cssClass;
	#endregion

        /// <summary>
        /// The cast works because ThumbnailsLicenseProvider always returns a ThumbnailsLicense.
        /// Validate would throw a LicenseException if a provider returned null.
        /// </summary>
        public ImgThumbnails()
        {
            license = (ThumbnailsLicense)LicenseManager.Validate(typeof(ImgThumbnails), this);
        }

        /// <summary>
        /// Lazily created style that Render copies onto the div. Reading a layout property creates
        /// it too, which is harmless because an empty style writes no attributes.
        /// </summary>
        private System.Web.UI.WebControls.Style InnerStyle
        {
            get
            {
                if (_innerStyle == null) _innerStyle = new System.Web.UI.WebControls.Style();
                return _innerStyle;
            }
        }

        /// <summary>
        /// Gives an empty string for a key that was never set, or was set to null, so the client
        /// event properties never return null.
        /// </summary>
        private string GetEvent(string name)
        {
            return ViewState[name] != null ? ViewState[name].ToString() : string.Empty;
        }

        [
        Category("ImgThumbnails"),
        Description("Gets or sets the web service url."),
        DefaultValue("")
        ]
        public string WebServiceUrl
        {
            get
            {
                return _serverUrl;
            }
            set
            {
                _serverUrl = value;
            }
        }

        #region " Layout "

        [
        Category("ImgThumbnails Layout"),
        Description("Gets or sets the control border width."),
        DefaultValue("")
        ]
        public string BorderWidth
        {
            get
            {
                // An unset Unit prints as an empty string, which matches the "" default; a width
                // of 2 pixels reads back as "2px".
                return InnerStyle.BorderWidth.ToString();
            }
            set
            {
                // Unit.Parse("2px") gives 2 pixels, and an empty string gives Unit.Empty, which
                // removes the border width from the rendered style.
                InnerStyle.BorderWidth = Unit.Parse(value);
            }
        }

        [
        Category("ImgThumbnails Layout"),
        Description("Gets or sets the control border color."),
        DefaultValue("")
        ]
        public string BorderColor
        {
            get
            {
                // An empty colour reads back as "", so the default round-trips. Otherwise ToHtml
                // returns a known colour name such as "Red" or a hex form such as "#1A2B3C".
                return InnerStyle.BorderColor.IsEmpty ? string.Empty : ColorTranslator.ToHtml(InnerStyle.BorderColor);
            }
            set
            {
                // FromHtml("") yields Color.Empty, which clears the colour; text it cannot parse
                // makes it throw.
                InnerStyle.BorderColor = ColorTranslator.FromHtml(value);
            }
        }

        [
        Category("ImgThumbnails Layout"),
        Description("Gets or sets the control css class."),
        DefaultValue("")
        ]
        public string CssClass
        {
            get
            {
                // Kept apart from InnerStyle; Render writes it as the class attribute only when it
                // is not null or empty.
                return _cssClass;
            }
            set
            {
                _cssClass = value;
            }
        }

        [
        Category("ImgThumbnails Layout"),
        Description("Gets or sets the control width"),
        DefaultValue("100px")
        ]
        public string Width
        {
            get
            {
                return InnerStyle.Width.ToString();
            }
            set
            {
                // Accepts any Unit text, for example "50%" for a percentage or "120px" for pixels.
                // It is written to the inline style as the width.
                InnerStyle.Width = Unit.Parse(value);
            }
        }

        [
        Category("ImgThumbnails Layout"),
        Description("Gets or sets the control height."),
        DefaultValue("100px")
        ]
        public string Height
        {
            get
            {
                return InnerStyle.Height.ToString();
            }
            set
            {
                InnerStyle.Height = Unit.Parse(value);
            }
        }

        [
        Obsolete("This property will be remove in future versions."),
        Category("ImgThumbnails Layout"),
        Description("Gets or sets the enable drop shadow effect."),
        DefaultValue(false)
        ]
        public bool DropShadow
        {
            get
            {
                // A missing key reads as false, so the cast never unboxes a null.
                return ViewState["DropShadow"] != null && (bool)ViewState["DropShadow"];
            }
            set
            {
                ViewState["DropShadow"] = value;
            }
        }

        #endregion

        #region " Client Events "

        [
        Category("ImgThumbnails Client Events"),
        Description("Gets or sets the client thumbnail loaded event."),
        DefaultValue("")
        ]
        public string OnThumbnailLoaded
        {
            get
            {
                return GetEvent("OnThumbnailLoaded");
            }
            set
            {
                // Kept in ViewState, so unlike the layout and URL fields the value survives
                // postbacks. The same holds for every client event property below.
                ViewState["OnThumbnailLoaded"] = value;
            }
        }

        [
        Category("ImgThumbnails Client Events"),
        Description("Gets or sets the client thumbnail selected event."),
        DefaultValue("")
        ]
        public string OnThumbnailSelected
        {
            get
            {
                return GetEvent("OnThumbnailSelected");
            }
            set
            {
                ViewState["OnThumbnailSelected"] = value;
            }
        }

        [
        Category("ImgThumbnails Client Events"),
        Description("Gets or sets the client thumbnail clicked event."),
        DefaultValue("")
        ]
        public string OnThumbnailClicked
        {
            get
            {
                return GetEvent("OnThumbnailClicked");
            }
            set
            {
                ViewState["OnThumbnailClicked"] = value;
            }
        }

        [
        Category("ImgThumbnails Client Events"),
        Description("Gets or sets the client thumbnail double clicked event."),
        DefaultValue("")
        ]
        public string OnThumbnailDoubleClicked
        {
            get
            {
                return GetEvent("OnThumbnailDoubleClicked");
            }
            set
            {
                ViewState["OnThumbnailDoubleClicked"] = value;
            }
        }

        [
        Category("ImgThumbnails Client Events"),
        Description("Gets or sets the client thumbnail drag started event."),
        DefaultValue("")
        ]
        public string OnThumbnailDragStarted
        {
            get
            {
                return GetEvent("OnThumbnailDragStarted");
            }
            set
            {
                ViewState["OnThumbnailDragStarted"] = value;
            }
        }

        [
        Category("ImgThumbnails Client Events"),
        Description("Gets or sets the client ImgThumbnails control drag start event."),
        DefaultValue("")
        ]
        public string OnImgThumbnailsDragStart
        {
            get
            {
                return GetEvent("OnImgThumbnailsDragStart");
            }
            set
            {
                ViewState["OnImgThumbnailsDragStart"] = value;
            }
        }

        [
        Category("ImgThumbnails Client Events"),
        Description("Gets or sets the client ImgThumbnails control drag end event."),
        DefaultValue("")
        ]
        public string OnImgThumbnailsDragEnd
        {
            get
            {
                return GetEvent("OnImgThumbnailsDragEnd");
            }
            set
            {
                ViewState["OnImgThumbnailsDragEnd"] = value;
            }
        }

        [
        Category("ImgThumbnails Client Events"),
        Description("Gets or sets the client thumbnail drag finished event."),
        DefaultValue("")
        ]
        public string OnThumbnailDragFinished
        {
            get
            {
                return GetEvent("OnThumbnailDragFinished");
            }
            set
            {
                ViewState["OnThumbnailDragFinished"] = value;
            }
        }

        [
        Category("ImgThumbnails Client Events"),
        Description("Gets or sets the client request started event."),
        DefaultValue("")
        ]
        public string OnRequestStarted
        {
            get
            {
                return GetEvent("OnRequestStarted");
            }
            set
            {
                ViewState["OnRequestStarted"] = value;
            }
        }

        [
        Category("ImgThumbnails Client Events"),
        Description("Gets or sets the client request finished event."),
        DefaultValue("")
        ]
        public string OnRequestFinished
        {
            get
            {
                return GetEvent("OnRequestFinished");
            }
            set
            {
                ViewState["OnRequestFinished"] = value;
            }
        }

        [
        Category("ImgThumbnails Client Events"),
        Description("Gets or sets the client error occurred event."),
        DefaultValue("")
        ]
        public string OnErrorOccurred
        {
            get
            {
                return GetEvent("OnErrorOccurred");
            }
            set
            {
                ViewState["OnErrorOccurred"] = value;
            }
        }
        #endregion

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // GetCurrent returns null when the page has no ScriptManager. The control then renders
            // only its div, and no client script is attached.
            if (ScriptManager.GetCurrent(Page) != null)
                ScriptManager.GetCurrent(Page).RegisterScriptControl(this);
        }

        /// <summary>
        /// Writes the element the client component fills, with the layout, and registers the
        /// script descriptors.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            // Attributes queued on the writer are consumed by the next RenderBeginTag, so they
            // must be added before it.
            writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID);
            if (!string.IsNullOrEmpty(_cssClass))
                writer.AddAttribute(HtmlTextWriterAttribute.Class, _cssClass);
            // Writes the width, height and border settings as one style attribute on the same div.
            InnerStyle.AddAttributesToRender(writer);
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            // The tag is closed at once; its content comes from the client component.
            writer.RenderEndTag();
            // ScriptManager expects RegisterScriptControl from OnPreRender to have been called
            // before this call.
            if (ScriptManager.GetCurrent(Page) != null)
                ScriptManager.GetCurrent(Page).RegisterScriptDescriptors(this);
        }

        public IEnumerable<ScriptDescriptor> GetScriptDescriptors()
        {
            return ((IScriptControl)this).GetScriptDescriptors();
        }

        public IEnumerable<ScriptReference> GetScriptReferences()
        {
            // Refers to a script embedded as a resource in this control's assembly, which the
            // ScriptManager serves to the page.
            return new ScriptReference[] { new ScriptReference("CyraNia.Web.Imaging.ImgThumbnails.js", typeof(ImgThumbnails).Assembly.FullName) };
        }
    }
}

namespace Designers
{
	/// <summary>
	/// Design-time companion, attached through the Designer attribute on ImgThumbnails.
	/// </summary>
	[AspNetHostingPermission(SecurityAction.InheritanceDemand, Level = AspNetHostingPermissionLevel.Minimal),
	AspNetHostingPermission(SecurityAction.Demand, Level = AspNetHostingPermissionLevel.Minimal)]
	internal sealed class ImgThumbnailsDesigner : System.Web.UI.Design.ControlDesigner
	{
		private CyraNia.Web.Imaging.ImgThumbnails _control = null;

		#region " Public Sub-routines "

		public override string GetDesignTimeHtml()
		{
			return null;
		}

		public override void Initialize(IComponent component)
		{
		}

		#endregion

		#region " Properties "

		/// <summary>
		/// Returning true lets the design surface resize the control.
		/// </summary>
		public override bool AllowResize
		{
			get
			{
				return true;
			}
		}
		#endregion
	}
}
