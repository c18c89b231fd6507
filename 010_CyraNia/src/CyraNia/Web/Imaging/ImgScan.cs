/*
 * Outside design mode, this ASP.NET AJAX script control gets a licence when it is constructed. At
 * pre-render it registers with the page's ScriptManager and emits a start-up script that pushes
 * each client event handler name onto the client component. It also adds a hidden field carrying
 * the licence key. Render writes only an empty span with the control's client id. The client
 * component bound to that span is built from the descriptor in GetScriptDescriptors and the script
 * chosen in GetScriptReferences. The nested provider and licence classes supply the key text that
 * the script, descriptor and hidden field all share.
 */
using System; 
using System.IO;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Reflection;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using CyraNia.Environment;

namespace CyraNia.Web.Imaging
{
	// CyraNia.Environment also holds a global namespace LicenseManager (its licence-service proxy).
	using LicenseManager = System.ComponentModel.LicenseManager;

	/// <summary>
	/// Webページ上に置かれた「イメージ スキャニング」 ASPコントロールです。
	/// </summary>
	[AspNetHostingPermission(System.Security.Permissions.SecurityAction.InheritanceDemand, Level=AspNetHostingPermissionLevel.Minimal)]
	[AspNetHostingPermission(System.Security.Permissions.SecurityAction.Demand, Level=AspNetHostingPermissionLevel.Minimal)]
	[Designer(typeof(Designers.ImgScanDesigner))]
	[ToolboxData("<{0}:ImgScan runat=server></{0}:ImgScan>")]
	[ToolboxBitmap(typeof(ImgScan), "ImgScan.ico")]
	[Description("CyraNia Image Scan Component.")]
	[LicenseProvider(typeof(ImgScan.ScanLicenseProvider))]
	public class ImgScan : System.Web.UI.Control, IScriptControl
	{		
		/// <summary>
		/// Licence obtained in the constructor; its key text is read in OnPreRender and
		/// GetScriptDescriptors, both of which run only outside design mode, where this field is
		/// set.
		/// </summary>
		private ScanLicense license;
		private String fStrWebServiceUrl;
		private String fStrKey;
		
		/// <summary>
		/// スキャナー コンポーネント クラスの新しいインスタンスを生成します。
		/// </summary>
		public ImgScan(): base()
		{
			// View state still holds values during the current request, so the event properties
			// work. With saving turned off, they are not persisted and must be set again on every
			// request, for example from markup.
			this.EnableViewState = false;
			// Design mode is read from the Site; when it is set, no licence is requested and the
			// license field stays null.
			bool designMode = (this.Site != null && this.Site.DesignMode);
			if (! designMode)
			{
				// Validate asks ScanLicenseProvider, named in the class's LicenseProvider
				// attribute, for a licence under the current licence context.
				this.license = (ScanLicense)LicenseManager.Validate(typeof(CyraNia.Web.Imaging.ImgScan), this);
				if (license == null)
				{
					// Fallback context: an assembly is needed to build a PritaRiaLicenseContext,
					// and the entry assembly can be null in hosted web applications, so the loaded
					// assemblies are searched instead.
					Assembly assembly = Assembly.GetEntryAssembly();
					if (assembly == null)
					{
						foreach (Assembly assemblyIterator in AppDomain.CurrentDomain.GetAssemblies())
						{
							if (assemblyIterator.GetManifestResourceNames() != null)
							{ 
								assembly = assemblyIterator;
								break;
							}
						}
					}
					this.license = (ScanLicense)LicenseManager.CreateWithContext(typeof(CyraNia.Web.Imaging.ImgScan), new PritaRiaLicenseContext(assembly), new object[]{this});
				}
			}
		}

		/// <summary>
		/// Kept in a plain field rather than view state, and handed to the client component as its
		/// webServiceUrl property.
		/// </summary>
		[Description("Gets or sets the web service url.")]
		[Category("ImgScan")]
		[DefaultValue("")]
		public String WebServiceUrl
		{
			get { return this.fStrWebServiceUrl; }
			set { this.fStrWebServiceUrl = value; }
		}
		
		/// <summary>
		/// Each client event property holds the name of a client-side function. The getter returns
		/// an empty string when unset, but OnPreRender and GetScriptDescriptors test the raw view
		/// state entry for null instead.
		/// </summary>
		[Category("ImgScan Client Events")]
		[Description("Gets or sets the socket connection status changed event.")]
		[DefaultValue("")]
		public String OnSocketStatusChanged
		{
			get
			{
				return this.ViewState["OnSocketStatusChanged"] != null ? this.ViewState["OnSocketStatusChanged"].ToString() : string.Empty;
			}
			set
			{
				this.ViewState["OnSocketStatusChanged"] = value;
			}
		}
		
		[Description("Gets or sets the image scan start event.")]
		[Category("ImgScan Client Events")]
		[DefaultValue("")]
		public String OnScanStarted
		{
			get
			{
				return this.ViewState["OnScanStarted"] != null ? this.ViewState["OnScanStarted"].ToString() : string.Empty;
			}
			set
			{
				this.ViewState["OnScanStarted"] = value;
			}
		}
		
		[Description("Gets or sets the image scan operation finish event.")]
		[Category("ImgScan Client Events")]
		[DefaultValue("")]
		public String OnScanFinished
		{
			get
			{
				return this.ViewState["OnScanFinished"] != null ? this.ViewState["OnScanFinished"].ToString() : string.Empty;
			}
			set
			{
				this.ViewState["OnScanFinished"] = value;
			}
		}

		[Description("Gets or sets the image page scan finish event.")]
		[Category("ImgScan Client Events")]
		[DefaultValue("")]
		public String OnScanPageStarted
		{
			get
			{
				return this.ViewState["OnScanPageStarted"] != null ? this.ViewState["OnScanPageStarted"].ToString() : string.Empty;
			}
			set
			{
				this.ViewState["OnScanPageStarted"] = value;
			}
		}
		
		[Description("Gets or sets the image page scan finish event.")]
		[Category("ImgScan Client Events")]
		[DefaultValue("")]
		public String OnScanPageFinished
		{
			get
			{
				return this.ViewState["OnScanPageFinished"] != null ? this.ViewState["OnScanPageFinished"].ToString() : string.Empty;
			}
			set
			{
				this.ViewState["OnScanPageFinished"] = value;
			}
		}
		[Description("Gets or sets the image page splitted event.")]
		[Category("ImgScan Client Events")]
		[DefaultValue("")]
		public String OnScanImageSplitted
		{
			get
			{
				return this.ViewState["OnScanImageSplitted"] != null ? this.ViewState["OnScanImageSplitted"].ToString() : string.Empty;
			}
			set
			{
				this.ViewState["OnScanImageSplitted"] = value;
			}
		}
		
		[Description("Gets or sets the client request started event.")]
		[Category("ImgScan Client Events")]
		[DefaultValue("")]
		public String OnRequestStarted
		{
			get
			{
				return this.ViewState["OnRequestStarted"] != null ? this.ViewState["OnRequestStarted"].ToString() : string.Empty;
			}
			set
			{
				this.ViewState["OnRequestStarted"] = value;
			}
		}
		
		[Description("Gets or sets the client request finished event.")]
		[Category("ImgScan Client Events")]
		[DefaultValue("")]
		public String OnRequestFinished
		{
			get
			{
				return this.ViewState["OnRequestFinished"] != null ? this.ViewState["OnRequestFinished"].ToString() : string.Empty;
			}
			set
			{
				this.ViewState["OnRequestFinished"] = value;
			}
		}

		[Description("Gets or sets the client error occurred event.")]
		[Category("ImgScan Client Events")]
		[DefaultValue("")]
		public String OnErrorOccurred
		{
			get
			{
				return this.ViewState["OnErrorOccurred"] != null ? this.ViewState["OnErrorOccurred"].ToString() : string.Empty;
			}
			set
			{
				this.ViewState["OnErrorOccurred"] = value;
			}
		}

		protected override void OnPreRender(EventArgs e)
		{
			bool designMode = (this.Site != null && this.Site.DesignMode);
			if (!designMode)
			{
				ScriptManager scriptManager = ScriptManager.GetCurrent(this.Page);
				// Without a ScriptManager on the page, nothing is registered and no script or
				// hidden field is emitted, though Render still writes the span.
				if (scriptManager == null) return;
				scriptManager.RegisterScriptControl(this);
				// The descriptors go first, so that the component the start-up script finds exists.
				scriptManager.RegisterScriptDescriptors(this);

				String key = String.Empty;
				StringBuilder sb = new StringBuilder();
				
				// Each block strips the "On" prefix to form the client setter. For example,
				// OnScanStarted set to "handleStart" yields set_ScanStarted('handleStart') run in
				// Sys.Application.add_init, while an unset key yields set_ScanStarted(null).
				key = "OnSocketStatusChanged";
				if (this.ViewState[key] != null)
					sb.Append("try { Sys.Application.add_init(function() { $find('" + this.ClientID + "').set_" + key.Substring(2) + "('" + this.ViewState[key] + "'); }); } catch(e) { alert(e) };\n");
				else
					sb.Append("try { Sys.Application.add_init(function() { $find('" + this.ClientID + "').set_" + key.Substring(2) + "(null); }); } catch(e) { alert(e) };\n");

				key = "OnScanStarted";
				if (this.ViewState[key] != null)
					sb.Append("try { Sys.Application.add_init(function() { $find('" + this.ClientID + "').set_" + key.Substring(2) + "('" + this.ViewState[key] + "'); }); } catch(e) { alert(e) };\n");
				else
					sb.Append("try { Sys.Application.add_init(function() { $find('" + this.ClientID + "').set_" + key.Substring(2) + "(null); }); } catch(e) { alert(e) };\n");
				
				key = "OnScanFinished";
				if (this.ViewState[key] != null)
					sb.Append("try { Sys.Application.add_init(function() { $find('" + this.ClientID + "').set_" + key.Substring(2) + "('" + this.ViewState[key] + "'); }); } catch(e) { alert(e) };\n");
				else
					sb.Append("try { Sys.Application.add_init(function() { $find('" + this.ClientID + "').set_" + key.Substring(2) + "(null); }); } catch(e) { alert(e) };\n");

				key = "OnScanPageStarted";
				if (this.ViewState[key] != null)
					sb.Append("try { Sys.Application.add_init(function() { $find('" + this.ClientID + "').set_" + key.Substring(2) + "('" + this.ViewState[key] + "'); }); } catch(e) { alert(e) };\n");
				else
					sb.Append("try { Sys.Application.add_init(function() { $find('" + this.ClientID + "').set_" + key.Substring(2) + "(null); }); } catch(e) { alert(e) };\n");

				key = "OnScanPageFinished";
				if (this.ViewState[key] != null)
					sb.Append("try { Sys.Application.add_init(function() { $find('" + this.ClientID + "').set_" + key.Substring(2) + "('" + this.ViewState[key] + "'); }); } catch(e) { alert(e) };\n");
				else
					sb.Append("try { Sys.Application.add_init(function() { $find('" + this.ClientID + "').set_" + key.Substring(2) + "(null); }); } catch(e) { alert(e) };\n");

				key = "OnScanImageSplitted";
				if (this.ViewState[key] != null)
					sb.Append("try { Sys.Application.add_init(function() { $find('" + this.ClientID + "').set_" + key.Substring(2) + "('" + this.ViewState[key] + "'); }); } catch(e) { alert(e) };\n");
				else
					sb.Append("try { Sys.Application.add_init(function() { $find('" + this.ClientID + "').set_" + key.Substring(2) + "(null); }); } catch(e) { alert(e) };\n");

				key = "OnRequestStarted";
				if (this.ViewState[key] != null)
					sb.Append("try { Sys.Application.add_init(function() { $find('" + this.ClientID + "').set_" + key.Substring(2) + "('" + this.ViewState[key] + "'); }); } catch(e) { alert(e) };\n");
				else
					sb.Append("try { Sys.Application.add_init(function() { $find('" + this.ClientID + "').set_" + key.Substring(2) + "(null); }); } catch(e) { alert(e) };\n");

				key = "OnRequestFinished";
				if (this.ViewState[key] != null)
					sb.Append("try { Sys.Application.add_init(function() { $find('" + this.ClientID + "').set_" + key.Substring(2) + "('" + this.ViewState[key] + "'); }); } catch(e) { alert(e) };\n");
				else
					sb.Append("try { Sys.Application.add_init(function() { $find('" + this.ClientID + "').set_" + key.Substring(2) + "(null); }); } catch(e) { alert(e) };\n");

				key = "OnErrorOccurred";
				if (this.ViewState[key] != null)
					sb.Append("try { Sys.Application.add_init(function() { $find('" + this.ClientID + "').set_" + key.Substring(2) + "('" + this.ViewState[key] + "'); }); } catch(e) { alert(e) };\n");
				else
					sb.Append("try { Sys.Application.add_init(function() { $find('" + this.ClientID + "').set_" + key.Substring(2) + "(null); }); } catch(e) { alert(e) };\n");

				// Moves the element exposed by the client component's dotNetObject into the DOM
				// element whose id is the licence key text; the same key is given to the client as
				// its id property. Any script error is shown with alert.
				sb.Append("try { document.getElementById('" + this.license.GetKeyText() + "').appendChild($find('" + this.ClientID + "').get_dotNetObject()._element); } catch(e) { alert(e) };\n");

				// The field has a fixed ID, so with several ImgScan controls on one form, only the
				// first to pre-render adds it, and the field carries that control's key.
				Control controlHiddenField = this.Page.Form.FindControl("___ImgScanKey___");
				if (controlHiddenField == null)
				{
					HiddenField hiddenField = new HiddenField();
					hiddenField.ID = "___ImgScanKey___";
					hiddenField.Value = this.license.GetKeyText();
					this.Page.Form.Controls.Add(hiddenField);
				}

				// The key names the control, so each ImgScan on a page gets its own script block.
				ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "sm" + this.ClientID, sb.ToString(), true);
			}
			else
			{
				// In design mode only the base pre-render runs; no script registration takes
				// place.
				base.OnPreRender(e);
			}
		}
		
		/// <summary>
		/// Outside design mode the output is just the empty span whose id the descriptor binds the
		/// client component to; child controls are not rendered.
		/// </summary>
		protected override void Render(HtmlTextWriter writer)
		{
			bool designMode = (this.Site != null && this.Site.DesignMode);
			if (!designMode)
			{
				writer.Write("<span id=\"" + this.ClientID + "\"></span>");
			}
			else
			{
				// In design mode nothing is written here; the design surface shows the text from
				// ImgScanDesigner instead.
				this.EnsureChildControls();
			}
		}

		/// <summary>
		/// ScriptManager calls this after RegisterScriptDescriptors. It yields one descriptor for
		/// the client type CyraNia.Web.Imaging.ImgScan bound to ClientID, carrying the key text as
		/// id, the service URL, and each event name in lower camel case, with an empty string when
		/// unset.
		/// </summary>
		public IEnumerable<ScriptDescriptor> GetScriptDescriptors()
		{
			ScriptControlDescriptor descriptor = new ScriptControlDescriptor("CyraNia.Web.Imaging.ImgScan", this.ClientID);
			descriptor.AddProperty("id", this.license.GetKeyText());
			descriptor.AddProperty("webServiceUrl", this.WebServiceUrl);
			if (this.ViewState["OnSocketStatusChanged"] == null)
				descriptor.AddProperty("onSocketStatusChanged", string.Empty);
			else
				descriptor.AddProperty("onSocketStatusChanged", this.ViewState["OnSocketStatusChanged"]);
			if (this.ViewState["OnScanStarted"] == null)
				descriptor.AddProperty("onScanStarted", string.Empty);
			else
				descriptor.AddProperty("onScanStarted", this.ViewState["OnScanStarted"]);
			if (this.ViewState["OnScanFinished"] == null)
				descriptor.AddProperty("onScanFinished", string.Empty);
			else
				descriptor.AddProperty("onScanFinished", this.ViewState["OnScanFinished"]);
			if (this.ViewState["OnScanPageStarted"] == null)
				descriptor.AddProperty("onScanPageStarted", string.Empty);
			else
				descriptor.AddProperty("onScanPageStarted", this.ViewState["OnScanPageStarted"]);
			if (this.ViewState["OnScanPageFinished"] == null)
				descriptor.AddProperty("onScanPageFinished", string.Empty);
			else
				descriptor.AddProperty("onScanPageFinished", this.ViewState["OnScanPageFinished"]);
			if (this.ViewState["OnScanImageSplitted"] == null)
				descriptor.AddProperty("onScanImageSplitted", string.Empty);
			else
				descriptor.AddProperty("onScanImageSplitted", this.ViewState["OnScanImageSplitted"]);
			if (this.ViewState["OnRequestStarted"] == null)
				descriptor.AddProperty("onRequestStarted", string.Empty);
			else
				descriptor.AddProperty("onRequestStarted", this.ViewState["OnRequestStarted"]);
			if (this.ViewState["OnRequestFinished"] == null)
				descriptor.AddProperty("onRequestFinished", string.Empty);
			else
				descriptor.AddProperty("onRequestFinished", this.ViewState["OnRequestFinished"]);
			if (this.ViewState["OnErrorOccurred"] == null)
				descriptor.AddProperty("onErrorOccurred", string.Empty);
			else
				descriptor.AddProperty("onErrorOccurred", this.ViewState["OnErrorOccurred"]);
		 
			yield return descriptor;
		}

		/// <summary>
		/// The compilation debug setting picks the readable or minified script. The resource is
		/// resolved from the assembly of the runtime type, which for a derived class is the derived
		/// class's assembly.
		/// </summary>
		public IEnumerable<ScriptReference> GetScriptReferences()
		{
			ScriptReference reference = new ScriptReference();
			if (this.Context.IsDebuggingEnabled)
				reference.Path = this.Page.ClientScript.GetWebResourceUrl(this.GetType(), "CyraNia.Web.Imaging.ImgScan.js");
			else
				reference.Path = this.Page.ClientScript.GetWebResourceUrl(this.GetType(), "CyraNia.Web.Imaging.ImgScan.min.js");
			return new ScriptReference[] { reference };
		}

		/// <summary>
		/// Grants ScanLicense instances; it stores the last context and type it was asked about.
		/// </summary>
		internal class ScanLicenseProvider: LicenseProvider
		{
			private LicenseContext licenseContext;
			private Type type;
			private ApplicationSecurity security;
			private ScanLicense license;
			
			/// <summary>
			/// Every call replaces the stored licence with a new ScanLicense and returns it. Only
			/// when validation passes, or at design time, does it receive key text from
			/// CalendarEx.ToGuidString and get marked valid.
			/// </summary>
			public override License GetLicense(LicenseContext licenseContext, Type type, object instance, bool allowExceptions)
			{ 
				License license = null;
							
				bool designMode = (licenseContext.UsageMode == LicenseUsageMode.Designtime);

				this.license = new ScanLicense();
				// At design time OnValidating is not consulted.
				if (designMode || this.OnValidating(licenseContext.UsageMode))
				{
					this.license.SetKeyText(new CalendarEx().ToGuidString());
					this.license.SetIsValid(true);
					// Only an imaging context takes the key back (the default run-time context is none).
					if (licenseContext is ImageLicenseContext)
						((ImageLicenseContext)licenseContext).Key = this.license.GetKeyText();
				}
				license = this.license;
				
				this.licenseContext = licenseContext;
				this.type = type;
				
				return license;
			}
			
			/// <summary>
			/// Accepts every usage mode.
			/// </summary>
			private bool OnValidating(LicenseUsageMode licenseMode)
			{
				return true;
			}
		}

		/// <summary>
		/// Holds the key text and an owner name. It is valid by default and not a trial. LicenseKey
		/// builds a new string from CalendarEx on every read instead of returning the stored key,
		/// so code that needs one key across the page uses GetKeyText.
		/// </summary>
		internal class ScanLicense : License
		{
			private String fStrLicenseKey;
			private String fStrLicenseResource;
					
			internal ScanLicense(): base()
			{
			}
			
			/// <summary>
			/// The resource string is stored as the owner name.
			/// </summary>
			internal ScanLicense(String strLicenseResource): base()
			{
				this.SetOwnerName(strLicenseResource);
			}
			
			#region - Accessors -
			
			public override String LicenseKey
			{
				get { return new CalendarEx().ToGuidString(); }
			}
			
			internal String GetOwnerName()
			{
				return this.fStrLicenseResource;
			}

			internal void SetOwnerName(String value)
			{
				this.fStrLicenseResource = value;
			}
			
			internal String GetKeyText()
			{
				return this.fStrLicenseKey;
			}

			internal void SetKeyText(String value)
			{
				this.fStrLicenseKey = value;
			}

			private bool valid = true;
			internal bool GetIsValid()
			{
				return valid;
			}

			internal void SetIsValid(bool value)
			{
				valid = value;
			}

			private bool trial = false;
			internal bool GetIsTrial()
			{
				return trial;
			}

			internal void SetIsTrial(bool value)
			{
				trial = value;
			}

			#endregion
		
			#region - Instance Methods -
			
			/// <summary>
			/// No resources are held, so there is nothing to release.
			/// </summary>
			public override void Dispose()
			{
			}
			
			#endregion
		}

	}
	
}
