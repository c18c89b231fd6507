/*
 * An ASP.NET AJAX server control that renders an empty div and hands a client-side script
 * component its configuration. At construction it gets a licence from LicenseManager, which the
 * class attribute routes to the nested provider; that provider wraps what ApplicationSecurity
 * reports in the nested licence type. Display settings and client handler names live in ViewState,
 * so they survive postbacks. In PreRender the control registers with the page's ScriptManager. In
 * Render it writes the div and registers its descriptors, and ScriptManager then calls the
 * IScriptControl members to get the script reference and one descriptor with settings, handler
 * names and a licence string.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using CyraNia.Web;
using CyraNia.Environment;
using CyraNia.Environment.Asp;
using System.Web;
using System.Security.Permissions;

namespace CyraNia.Web.Imaging
{
	// CyraNia.Environment also holds a global namespace LicenseManager (its licence-service proxy).
	using LicenseManager = System.ComponentModel.LicenseManager;

	/// <summary>
	/// Default server control for .NET wrapper for ASP.NET AJAX.
	/// </summary>
	[LicenseProvider(typeof(ImgEdit.ImgEditLicenseProvider))]
	#region DesignerComponents.Web.ImgEdit
	[Designer(typeof(ImgEditDesigner))]
	#endregion
	[
	ToolboxData("<{0}:ImgEdit runat=server></{0}:ImgEdit>"),
	DefaultProperty("WebServiceUrl"),
	ToolboxBitmap(typeof(ImgEdit), "ImgEdit.ico"),
	AspNetHostingPermission(SecurityAction.InheritanceDemand, Level = AspNetHostingPermissionLevel.Minimal),
	AspNetHostingPermission(SecurityAction.Demand, Level = AspNetHostingPermissionLevel.Minimal)
	]
	public partial class ImgEdit : Control, IScriptControl
	{
		/// <summary>
		/// Set once in the constructor and read only when building the descriptor. The provider
		/// below always returns a non-null licence, so the null check in the descriptor code only
		/// matters if another provider is attached.
		/// </summary>
		private ImgEditLicense license;

		/// <summary>
		/// Creates the control and validates its license.
		/// </summary>
		public ImgEdit()
		{
			// Validate calls the provider named in the LicenseProvider attribute, passing this
			// control as the instance. It throws LicenseException only when the provider returns
			// no licence, which the provider below never does, so construction does not fail here
			// for an unlicensed site.
			license = (ImgEditLicense)LicenseManager.Validate(typeof(ImgEdit), this);
		}

		/// <summary>
		/// Gives the default when the key is absent or holds null, so assigning null to a string
		/// property reads back as string.Empty. A stored value of another type makes the cast throw
		/// InvalidCastException.
		/// </summary>
		private T GetViewState<T>(string name, T defaultValue)
		{
			return ViewState[name] != null ? (T)ViewState[name] : defaultValue;
		}

		/// <summary>
		/// Sent to the client only when non-empty; see the descriptor code.
		/// </summary>
		[Category("ImgEdit"), Description("Gets or sets the web service url."), DefaultValue("")]
		public string WebServiceUrl { get { return GetViewState("WebServiceUrl", string.Empty); } set { ViewState["WebServiceUrl"] = value; } }

		/// <summary>
		/// The four appearance settings are always sent to the client, even at their defaults.
		/// </summary>
		[Category("ImgEdit Appearance"), Description("Gets or sets the enable drop shadow effect."), DefaultValue(false)]
		public bool DropShadow { get { return GetViewState("DropShadow", false); } set { ViewState["DropShadow"] = value; } }

		[Category("ImgEdit Appearance"), Description("Gets or sets the image border color."), DefaultValue("")]
		public string ImageBorderColor { get { return GetViewState("ImageBorderColor", string.Empty); } set { ViewState["ImageBorderColor"] = value; } }

		[Category("ImgEdit Appearance"), Description("Gets or sets the image selection stroke."), DefaultValue(1)]
		public int ImageSelectionStroke { get { return GetViewState("ImageSelectionStroke", 1); } set { ViewState["ImageSelectionStroke"] = value; } }

		[Category("ImgEdit Appearance"), Description("Gets or sets the image selection fill color."), DefaultValue("")]
		public string ImageSelectionColor { get { return GetViewState("ImageSelectionColor", string.Empty); } set { ViewState["ImageSelectionColor"] = value; } }

		/// <summary>
		/// Each client event property holds the name of a JavaScript handler. It is attached to the
		/// matching client event only when non-empty.
		/// </summary>
		[Category("ImgEdit Client Events"), Description("Gets or sets the client connection status changed event."), DefaultValue("")]
		public string OnConnectionStatusChanged { get { return GetViewState("OnConnectionStatusChanged", string.Empty); } set { ViewState["OnConnectionStatusChanged"] = value; } }

		[Category("ImgEdit Client Events"), Description("Gets or sets the client image loaded event."), DefaultValue("")]
		public string OnImageLoaded { get { return GetViewState("OnImageLoaded", string.Empty); } set { ViewState["OnImageLoaded"] = value; } }

		[Category("ImgEdit Client Events"), Description("Gets or sets the client image changed event."), DefaultValue("")]
		public string OnImageChanged { get { return GetViewState("OnImageChanged", string.Empty); } set { ViewState["OnImageChanged"] = value; } }

		[Category("ImgEdit Client Events"), Description("Gets or sets the client page displayed event."), DefaultValue("")]
		public string OnPageDisplayed { get { return GetViewState("OnPageDisplayed", string.Empty); } set { ViewState["OnPageDisplayed"] = value; } }

		[Category("ImgEdit Client Events"), Description("Gets or sets the client page changed event."), DefaultValue("")]
		public string OnPageChanged { get { return GetViewState("OnPageChanged", string.Empty); } set { ViewState["OnPageChanged"] = value; } }

		[Category("ImgEdit Client Events"), Description("Gets or sets the client page loaded event."), DefaultValue("")]
		public string OnPageLoaded { get { return GetViewState("OnPageLoaded", string.Empty); } set { ViewState["OnPageLoaded"] = value; } }

		[Category("ImgEdit Client Events"), Description("Gets or sets the client page navigating event."), DefaultValue("")]
		public string OnPageNavigating { get { return GetViewState("OnPageNavigating", string.Empty); } set { ViewState["OnPageNavigating"] = value; } }

		[Category("ImgEdit Client Events"), Description("Gets or sets the client page navigated event."), DefaultValue("")]
		public string OnPageNavigated { get { return GetViewState("OnPageNavigated", string.Empty); } set { ViewState["OnPageNavigated"] = value; } }

		[Category("ImgEdit Client Events"), Description("Gets or sets the client page repainted event."), DefaultValue("")]
		public string OnPageRepainted { get { return GetViewState("OnPageRepainted", string.Empty); } set { ViewState["OnPageRepainted"] = value; } }

		[Category("ImgEdit Client Events"), Description("Gets or sets the client image closed event."), DefaultValue("")]
		public string OnImageClosed { get { return GetViewState("OnImageClosed", string.Empty); } set { ViewState["OnImageClosed"] = value; } }

		[Category("ImgEdit Client Events"), Description("Gets or sets the client server files listed event."), DefaultValue("")]
		public string OnServerFilesListed { get { return GetViewState("OnServerFilesListed", string.Empty); } set { ViewState["OnServerFilesListed"] = value; } }

		[Category("ImgEdit Client Events"), Description("Gets or sets the client image saved event."), DefaultValue("")]
		public string OnImageSaved { get { return GetViewState("OnImageSaved", string.Empty); } set { ViewState["OnImageSaved"] = value; } }

		[Category("ImgEdit Client Events"), Description("Gets or sets the client request started event."), DefaultValue("")]
		public string OnRequestStarted { get { return GetViewState("OnRequestStarted", string.Empty); } set { ViewState["OnRequestStarted"] = value; } }

		[Category("ImgEdit Client Events"), Description("Gets or sets the client request finished event."), DefaultValue("")]
		public string OnRequestFinished { get { return GetViewState("OnRequestFinished", string.Empty); } set { ViewState["OnRequestFinished"] = value; } }

		[Category("ImgEdit Client Events"), Description("Gets or sets the client progress changed event."), DefaultValue("")]
		public string OnProgressChanged { get { return GetViewState("OnProgressChanged", string.Empty); } set { ViewState["OnProgressChanged"] = value; } }

		[Category("ImgEdit Client Events"), Description("Gets or sets the client selection started event."), DefaultValue("")]
		public string OnSelectionStarted { get { return GetViewState("OnSelectionStarted", string.Empty); } set { ViewState["OnSelectionStarted"] = value; } }

		[Category("ImgEdit Client Events"), Description("Gets or sets the client selection changed event."), DefaultValue("")]
		public string OnSelectionChanged { get { return GetViewState("OnSelectionChanged", string.Empty); } set { ViewState["OnSelectionChanged"] = value; } }

		[Category("ImgEdit Client Events"), Description("Gets or sets the client selection finished event."), DefaultValue("")]
		public string OnSelectionFinished { get { return GetViewState("OnSelectionFinished", string.Empty); } set { ViewState["OnSelectionFinished"] = value; } }

		[Category("ImgEdit Client Events"), Description("Gets or sets the client OCR completed event."), DefaultValue("")]
		public string OnOCRCompleted { get { return GetViewState("OnOCRCompleted", string.Empty); } set { ViewState["OnOCRCompleted"] = value; } }

		[Category("ImgEdit Client Events"), Description("Gets or sets the client OCR zones completed event."), DefaultValue("")]
		public string OnOCRZonesCompleted { get { return GetViewState("OnOCRZonesCompleted", string.Empty); } set { ViewState["OnOCRZonesCompleted"] = value; } }

		[Category("ImgEdit Client Events"), Description("Gets or sets the client text selection completed event."), DefaultValue("")]
		public string OnTextSelectionCompleted { get { return GetViewState("OnTextSelectionCompleted", string.Empty); } set { ViewState["OnTextSelectionCompleted"] = value; } }

		[Category("ImgEdit Client Events"), Description("Gets or sets the client text search completed event."), DefaultValue("")]
		public string OnTextSearchCompleted { get { return GetViewState("OnTextSearchCompleted", string.Empty); } set { ViewState["OnTextSearchCompleted"] = value; } }

		[Category("ImgEdit Client Events"), Description("Gets or sets the client error occurred event."), DefaultValue("")]
		public string OnErrorOccurred { get { return GetViewState("OnErrorOccurred", string.Empty); } set { ViewState["OnErrorOccurred"] = value; } }

		/// <summary>
		/// Registers the control with the page's ScriptManager, which then asks for its script
		/// references and descriptors.
		/// </summary>
		protected override void OnPreRender(EventArgs e)
		{
			// Registration must happen in PreRender: ScriptManager raises
			// InvalidOperationException if RegisterScriptDescriptors is called for a control that
			// was not registered this way first.
			base.OnPreRender(e);
			// With no ScriptManager on the page the control still renders its div but gets no
			// script and no client component, and no error is raised.
			if (ScriptManager.GetCurrent(Page) != null)
				ScriptManager.GetCurrent(Page).RegisterScriptControl(this);
		}

		/// <summary>
		/// Writes the element the client component fills and registers the script descriptors.
		/// </summary>
		protected override void Render(HtmlTextWriter writer)
		{
			// The client component is created against this ClientID, the same one passed to the
			// descriptor, so both must stay in step.
			writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID);
			writer.RenderBeginTag(HtmlTextWriterTag.Div);
			writer.RenderEndTag();
			// Same null check as in PreRender, so a page without ScriptManager skips both
			// registrations.
			if (ScriptManager.GetCurrent(Page) != null)
				ScriptManager.GetCurrent(Page).RegisterScriptDescriptors(this);
		}

		/// <summary>
		/// Decides which license the control receives: the licence the licence server granted,
		/// or, when it granted none, an empty one (null key).
		/// </summary>
		internal class ImgEditLicenseProvider : System.ComponentModel.LicenseProvider
		{
			/// <summary>
			/// The instance is the object passed to LicenseManager.Validate, here the control
			/// itself. When it implements IAspLicenseContext, the security check is built from that
			/// context; otherwise the parameterless ApplicationSecurity is used.
			/// </summary>
			public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
			{
				ApplicationSecurity security = instance is IAspLicenseContext ? new ApplicationSecurity((IAspLicenseContext)instance) : new ApplicationSecurity();
				// Always returns a licence object, never null: what ApplicationSecurity.Licensed
				// holds becomes the key, and HasValidApplication becomes the full-version flag.
				return new ImgEditLicense(security.Licensed, security.HasValidApplication);
			}
		}

		/// <summary>
		/// License object carrying the key and its type.
		/// </summary>
		internal class ImgEditLicense : System.ComponentModel.License
		{
			/// <summary>
			/// Returned as is by LicenseKey and placed first in the licence string sent to the
			/// client.
			/// </summary>
			string licenseKey;
			/// <summary>
			/// Read through GetLicenseType and sent to the client as one digit, 1 or 0.
			/// </summary>
			bool isFullVersion;

			internal ImgEditLicense(string licenseKey, bool isFullVersion)
			{
				this.licenseKey = licenseKey;
				this.isFullVersion = isFullVersion;
			}

			public override string LicenseKey
			{
				get { return licenseKey; }
			}

			/// <summary>
			/// Licence type: true for a full version, false for none or a demonstration.
			/// </summary>
			internal bool GetLicenseType()
			{
				// Converted to 1 or 0 when the descriptor builds the licence string.
				return isFullVersion;
			}

			/// <summary>
			/// Major version of the running .NET Framework.
			/// </summary>
			internal int GetNetVersion()
			{
				// Environment.Version gives the common language runtime version, not the product
				// version. A site on .NET Framework 4.x gives 4, and one on 3.5 gives 2.
				return System.Environment.Version.Major;
			}

			/// <summary>
			/// The licence holds no resources, so there is nothing to release.
			/// </summary>
			public override void Dispose() {}
		}

        #region IScriptControl Members

        /// <summary>
        /// Gets the script references.
        /// </summary>
        IEnumerable<ScriptReference> IScriptControl.GetScriptReferences()
        {
            // The client script is served from this control's own assembly, under this resource
            // name. Renaming the embedded script or moving the control to another assembly breaks
            // the reference.
            return new ScriptReference[] { new ScriptReference("CyraNia.Web.Imaging.ImgEdit.js", typeof(ImgEdit).Assembly.FullName) };
        }

        /// <summary>
        /// When implemented by a class, retrieves a collection of scripts that define client script objects, 
        /// including type information, properties, and events.
        /// </summary>
        /// <returns>A collection of ScriptDescriptor objects representing script information 
        /// about the control.</returns>
        IEnumerable<ScriptDescriptor> IScriptControl.GetScriptDescriptors()
        {
            // The client type name comes from the runtime type, so a subclass asks the client
            // script for a component type of its own full name. The element id ties the component
            // to the div written in Render.
            ScriptControlDescriptor descriptor = new ScriptControlDescriptor(GetType().FullName, ClientID);
            if (!string.IsNullOrEmpty(WebServiceUrl))
            {
                // Omitted when empty, so the client component keeps its own default URL.
                descriptor.AddProperty("webServiceUrl", WebServiceUrl);
            }

            if (this.license != null)
            {
                // The key, one digit for the licence type and the runtime major version are joined
                // with no separator. A full licence on runtime 4 appends "14" to the key, and a
                // demonstration on runtime 2 appends "02". A null key adds nothing, so the string
                // is just those two digits. The client must split it in this same layout.
                descriptor.AddProperty("licenseKey",
                    this.license.LicenseKey + Convert.ToInt32(this.license.GetLicenseType()).ToString() +
                    Convert.ToInt32(this.license.GetNetVersion()).ToString());
            }

            // Sent even when unchanged, so the client always receives explicit values for these
            // four settings.
            descriptor.AddProperty("dropShadow", this.DropShadow);
            descriptor.AddProperty("imageBorderColor", ImageBorderColor);
            descriptor.AddProperty("imageSelectionStroke", ImageSelectionStroke);
            descriptor.AddProperty("imageSelectionColor", ImageSelectionColor);

            // Each event is attached only when a handler name is set. An empty name leaves the
            // client event without a server-assigned handler instead of binding to an empty
            // function name.
            if (!string.IsNullOrEmpty(OnConnectionStatusChanged))
            {
                descriptor.AddEvent("connectionStatusChanged", OnConnectionStatusChanged);
            }
            if (!string.IsNullOrEmpty(OnImageLoaded))
            {
                descriptor.AddEvent("imageLoaded", OnImageLoaded);
            }
            if (!string.IsNullOrEmpty(OnImageChanged))
            {
                descriptor.AddEvent("imageChanged", OnImageChanged);
            }
            if (!string.IsNullOrEmpty(OnPageDisplayed))
            {
                descriptor.AddEvent("pageDisplayed", OnPageDisplayed);
            }
            if (!string.IsNullOrEmpty(OnPageChanged))
            {
                descriptor.AddEvent("pageChanged", OnPageChanged);
            }
            if (!string.IsNullOrEmpty(OnPageLoaded))
            {
                descriptor.AddEvent("pageLoaded", OnPageLoaded);
            }
            if (!string.IsNullOrEmpty(OnPageNavigating))
            {
                descriptor.AddEvent("pageNavigating", OnPageNavigating);
            }
            if (!string.IsNullOrEmpty(OnPageNavigated))
            {
                descriptor.AddEvent("pageNavigated", OnPageNavigated);
            }
            if (!string.IsNullOrEmpty(OnPageRepainted))
            {
                descriptor.AddEvent("pageRepainted", OnPageRepainted);
            }
            if (!string.IsNullOrEmpty(OnImageClosed))
            {
                descriptor.AddEvent("imageClosed", OnImageClosed);
            }
            if (!string.IsNullOrEmpty(OnServerFilesListed))
            {
                descriptor.AddEvent("serverFilesListed", OnServerFilesListed);
            }
            if (!string.IsNullOrEmpty(OnImageSaved))
            {
                descriptor.AddEvent("imageSaved", OnImageSaved);
            }
            if (!string.IsNullOrEmpty(OnRequestStarted))
            {
                descriptor.AddEvent("requestStarted", OnRequestStarted);
            }
            if (!string.IsNullOrEmpty(OnRequestFinished))
            {
                descriptor.AddEvent("requestFinished", OnRequestFinished);
            }
            if (!string.IsNullOrEmpty(OnProgressChanged))
            {
                descriptor.AddEvent("progressChanged", OnProgressChanged);
            }
            if (!string.IsNullOrEmpty(OnSelectionStarted))
            {
                descriptor.AddEvent("selectionStarted", OnSelectionStarted);
            }
            if (!string.IsNullOrEmpty(OnSelectionChanged))
            {
                descriptor.AddEvent("selectionChanged", OnSelectionChanged);
            }
            if (!string.IsNullOrEmpty(OnSelectionFinished))
            {
                descriptor.AddEvent("selectionFinished", OnSelectionFinished);
            }
            if (!string.IsNullOrEmpty(OnOCRCompleted))
            {
                // Client event names follow the server property names except in casing and in the
                // next two, where "Completed" on the server maps to "Finished" on the client.
                descriptor.AddEvent("OCRCompleted", OnOCRCompleted);
            }
            if (!string.IsNullOrEmpty(OnOCRZonesCompleted))
            {
                // OnOCRZonesCompleted binds to the client event OCRZonesFinished, not
                // OCRZonesCompleted.
                descriptor.AddEvent("OCRZonesFinished", OnOCRZonesCompleted);
            }
            if (!string.IsNullOrEmpty(OnTextSelectionCompleted))
            {
                // OnTextSelectionCompleted binds to the client event textSelectionFinished.
                descriptor.AddEvent("textSelectionFinished", OnTextSelectionCompleted);
            }
            if (!string.IsNullOrEmpty(OnTextSearchCompleted))
            {
                descriptor.AddEvent("textSearchCompleted", OnTextSearchCompleted);
            }
            if (!string.IsNullOrEmpty(OnErrorOccurred))
            {
                descriptor.AddEvent("errorOccurred", OnErrorOccurred);
            }
            // The method is an iterator, so none of the body runs until ScriptManager enumerates
            // the result. It then reads the current ViewState values and yields exactly one
            // descriptor.
            yield return descriptor;
        }

        #endregion
    }
}
