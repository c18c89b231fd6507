using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.Design;
using System.Security.Permissions;
using System.Security.Cryptography;
using CyraNia.Environment;
using CyraNia.Environment.Asp;

namespace CyraNia.Web.Imaging
{
	// CyraNia.Environment also holds a global namespace LicenseManager (its licence-service proxy).
	using LicenseManager = System.ComponentModel.LicenseManager;

	/// <summary>
	/// Web Forms control that loads the decoder client script and hands the page's service address
	/// and client handler names to the ASP.NET AJAX client component. Construction validates the
	/// license, so it applies at design time as well as at run time.
	/// </summary>
	[ToolboxData("<{0}:ImgBarDecoder runat=server></{0}:ImgBarDecoder>")]
    [ToolboxBitmap(typeof(ImgBarDecoder), "ImgBarDecoder.ico")]
	[System.ComponentModel.DefaultProperty("WebServiceUrl"),
	Designer(typeof(Designers.ImgBarDecoderDesigner)),
	LicenseProvider(typeof(DecoderLicenseProvider)),
	AspNetHostingPermission(SecurityAction.InheritanceDemand, Level = AspNetHostingPermissionLevel.Minimal),
	AspNetHostingPermission(SecurityAction.Demand, Level = AspNetHostingPermissionLevel.Minimal),
	Description("CyraNia Image BarDecoder Component.")]
	public partial class ImgBarDecoder : System.Web.UI.Control, IScriptControl
	{
		private DecoderLicense license;

		/// <summary>
		/// Creates the control and validates its license.
		/// </summary>
		public ImgBarDecoder()
		{
			// LicenseManager.Validate throws when the provider returns no license. The cast relies
			// on DecoderLicenseProvider, which returns a DecoderLicense from every path.
			license = (DecoderLicense)LicenseManager.Validate(typeof(ImgBarDecoder), this);
		}

		#region Script Control
        
        /// <summary>
		/// Gets or sets the web service url.
		/// </summary>
		[Category("ImgBarDecoder"),
		Description("Gets or sets the web service url."),
		DefaultValue("")]
		public string WebServiceUrl { get; set; }

		/// <summary>
		/// Gets or sets the client barcode scan result event.
		/// </summary>
		[Category("ImgBarDecoder Client Events"),
		Description("Gets or sets the client barcode scan result event."),
		DefaultValue("")]
		public string OnScanResult { get; set; }

		/// <summary>
		/// Gets or sets the client barcode scan finished event.
		/// </summary>
		[Category("ImgBarDecoder Client Events"),
		Description("Gets or sets the client barcode scan finished event."),
		DefaultValue("")]
		public string OnScanFinished { get; set; }

		/// <summary>
		/// Gets or sets the client request started event.
		/// </summary>
		[Category("ImgBarDecoder Client Events"),
		Description("Gets or sets the client request started event."),
		DefaultValue("")]
		public string OnRequestStarted { get; set; }

		/// <summary>
		/// Gets or sets the client request finished event.
		/// </summary>
		[Category("ImgBarDecoder Client Events"),
		Description("Gets or sets the client request finished event."),
		DefaultValue("")]
		public string OnRequestFinished { get; set; }

		/// <summary>
		/// Gets or sets the client error occurred event.
		/// </summary>
		[Category("ImgBarDecoder Client Events"),
		Description("Gets or sets the client error occurred event."),
		DefaultValue("")]
		public string OnErrorOccurred { get; set; }

		/// <summary>
		/// Raises the preload event. Creates the control child collection.
		/// </summary>
		/// <param name="e">Event argument.</param>
		protected override void OnPreRender(EventArgs e)
		{
			// The base call runs first so PreRender handlers of the page and its children see the
			// control before its scripts are registered.
			base.OnPreRender(e);
			CreateChildControls();

			// Without a ScriptManager on the page, the control is never registered as a script
			// control. The client component is then not created, though the resource script is
			// still included (once per page: the ClientScriptManager keeps one include per
			// resource); with one, the ScriptManager includes it through GetScriptReferences.
			if (ScriptManager.GetCurrent(Page) != null)
				ScriptManager.GetCurrent(Page).RegisterScriptControl(this);
			else
				Page.ClientScript.RegisterClientScriptResource(typeof(ImgBarDecoder), "CyraNia.Web.Imaging.ImgBarDecoder.js");
		}

		/// <summary>
		/// Raises the render event. Writes the control on the output stream.
		/// </summary>
		/// <param name="writer">The HTML writer.</param>
		protected override void Render(HtmlTextWriter writer)
		{
			// Descriptors are registered during Render because the ScriptManager collects them at
			// that stage. Nothing else is written, so the control adds no markup of its own to the
			// page.
			if (ScriptManager.GetCurrent(Page) != null)
				ScriptManager.GetCurrent(Page).RegisterScriptDescriptors(this);
		}

		/// <summary>
		/// Gets the scrip descriptors.
		/// </summary>
		/// <returns>The script descriptors.</returns>
		public IEnumerable<ScriptDescriptor> GetScriptDescriptors()
		{
			// The client type name must match the component defined in the embedded script.
			// ClientID ties the client instance to this control's id.
			ScriptControlDescriptor descriptor = new ScriptControlDescriptor("CyraNia.Web.Imaging.ImgBarDecoder", this.ClientID);

			// web service url property
			if (WebServiceUrl != null && WebServiceUrl.Length != 0)
				descriptor.AddProperty("webServiceUrl", WebServiceUrl);

			// on scan result event
			if (OnScanResult != null && OnScanResult.Length != 0)
				descriptor.AddEvent("onScanResult", OnScanResult);

			// on scan finished event
			if (OnScanFinished != null && OnScanFinished.Length != 0)
				descriptor.AddEvent("onScanFinished", OnScanFinished);

			// on request started event
			if (OnRequestStarted != null && OnRequestStarted.Length != 0)
				descriptor.AddEvent("onRequestStarted", OnRequestStarted);

			// on request finished event
			if (OnRequestFinished != null && OnRequestFinished.Length != 0)
				descriptor.AddEvent("onRequestFinished", OnRequestFinished);

			// on error occurred
			if (OnErrorOccurred != null && OnErrorOccurred.Length != 0)
				descriptor.AddEvent("onErrorOccurred", OnErrorOccurred);

			// Only the URL and handlers set to non-empty strings go on the descriptor; null and ""
			// are treated alike and leave the client defaults in place. A single descriptor is
			// produced per control.
			yield return descriptor;
		}

		/// <summary>
		/// Gets the script references.
		/// </summary>
		/// <returns>The script references.</returns>
		public IEnumerable<ScriptReference> GetScriptReferences()
		{
			// The reference points at the same embedded resource name used in OnPreRender, loaded
			// from this control's assembly.
			List<ScriptReference> scripts = new List<ScriptReference>()
            {
                new ScriptReference("CyraNia.Web.Imaging.ImgBarDecoder.js", typeof(ImgBarDecoder).Assembly.FullName)
            };

            return scripts;
		}
		#endregion

		#region LicenseProvider

        /// <summary>
        /// Decides which license the control receives. It never returns null, so
        /// LicenseManager.Validate does not throw because of this provider.
        /// </summary>
        internal class DecoderLicenseProvider: System.ComponentModel.LicenseProvider
		{
			private LicenseContext context;
			private Type type;
			private ApplicationSecurity security;
			private DecoderLicense license;

			public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
			{
				this.context = context;
				this.type = type;
				this.license = null;
				// Instances that implement IAspLicenseContext give the security check their own
				// context; any other instance uses the default ApplicationSecurity.
				this.security = instance is IAspLicenseContext ? new ApplicationSecurity((IAspLicenseContext)instance) : new ApplicationSecurity();
				// The checks run in order and stop at the first that passes. Only the environment
				// check assigns this.license, and the return below reuses that object instead of
				// building a second one.
				if (
					(!allowExceptions || this.IsValidUsageMode(context.UsageMode) || ApplicationSecurity.EnableEnvironmentLicensing && (this.license = new DecoderLicense(security.Licensed)).LicenseKey != null) || // user license
					(ApplicationSecurity.EnableScriptLicensing && ScriptLicenseChecker.CheckScriptLicense(type, instance)) || // script license
					(ApplicationSecurity.EnableAssemblyLicensing && AssemblyLicenseChecker.CheckAssemblyLicense(type, instance)) || // assembly license
					(ApplicationSecurity.EnableWebLicensing && WebLicenseChecker.CheckWebLicense(type)) || // asp.net license
					security.HasValidApplication // full version
					)
					return this.license ?? new DecoderLicense(security.Licensed);

				// When every check fails, the license is empty and its key is null, rather than an
				// exception.
				return new DecoderLicense();
			}

			private bool IsValidUsageMode(LicenseUsageMode mode)
			{
				return true;
			}
		}

		/// <summary>
		/// License object carrying key, owner, validated and locked state. Only the key comes from
		/// the constructor; the other values start as null or false until set through the internal
		/// setters.
		/// </summary>
		internal class DecoderLicense: System.ComponentModel.License
		{
			string licenseKey, licenseOwner;
			bool isValidated, isLocked;

			/// <summary>
			/// Yields a null LicenseKey; GetLicense returns this form when no check passes.
			/// </summary>
			internal DecoderLicense() {}
			internal DecoderLicense(string licenseKey)
			{
				this.licenseKey = licenseKey;
			}

			public override string LicenseKey
			{
			    get { return licenseKey; }
			}

			internal string GetLicenseKey()
			{
				return licenseKey;
			}

			internal void SetLicenseKey(string value)
			{
				licenseKey = value;
			}

			internal string GetLicenseOwner()
			{
				return licenseOwner;
			}

			internal void SetLicenseOwner(string value)
			{
				licenseOwner = value;
			}

			internal bool GetIsValidated()
			{
				return isValidated;
			}

			internal void SetIsValidated(bool value)
			{
				isValidated = value;
			}

			internal bool GetIsLocked()
			{
				return isLocked;
			}

			internal void SetIsLocked(bool value)
			{
				isLocked = value;
			}

			public override void Dispose() {}
		}

		#endregion
	}
}
