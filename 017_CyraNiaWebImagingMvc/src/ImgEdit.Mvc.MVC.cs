/*
 * Models an image-edit component that is built through an MVC HtmlHelper. Each Set method writes
 * or removes an HTML attribute and also keeps the value in a matching field, which the read-only
 * property of the same name returns. The version string is read from the assembly when the object
 * is constructed. The license key is read lazily from the web configuration appSettings. The
 * nested EditorLicenseProvider and EditorLicense classes plug into the System.ComponentModel
 * licensing model that the LicenseProvider attribute names.
 */
using CyraNia.Web.Imaging.Mvc;

namespace CyraNia.Web.Imaging.Mvc
{
    using System;
    using System.Reflection;
    using System.Web;
    using System.Web.Hosting;
    using System.Web.Mvc;
    using System.Web.Routing;

    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Security.Permissions;
    using System.Web.Configuration;
    using Environment;

    /// <summary>
    /// The Demand requires callers to hold at least Minimal ASP.NET hosting permission, and the
    /// InheritanceDemand below puts the same requirement on any derived class.
    /// </summary>
    [AspNetHostingPermission(SecurityAction.Demand, Level = AspNetHostingPermissionLevel.Minimal)]
    [Description("CyraNia Image Edit Component.")]
    [AspNetHostingPermission(SecurityAction.InheritanceDemand, Level = AspNetHostingPermissionLevel.Minimal)]
    [LicenseProvider(typeof(ImgEdit.EditorLicenseProvider))]
    public class ImgEdit
    {
		private EditorLicense _imgEditLicense;
		private string _imgEditMode;
        private HtmlHelper currentHelper;
        
	    private string currentBorderWidth;
        private string currentBorderColor;
        private string currentCssClass;
        private string currentWidth;
        private string currentHeight;
        private string localVersion;

	    /// <summary>
	    /// Starts as null and is created on first access through HtmlAttributes, so an instance on
	    /// which no attribute is ever set never allocates a dictionary.
	    /// </summary>
	    private System.Collections.Generic.IDictionary<string, string> _htmlAttributes = default(System.Collections.Generic.IDictionary<string, string>);
	    private System.Collections.Generic.IDictionary<string, string> HtmlAttributes
	    {
		    get
		    {
				// OrdinalIgnoreCase makes "ID" and "id" the same key, so a later write under a
				// different casing overwrites the earlier entry instead of adding a second one.
				if (_htmlAttributes == null) _htmlAttributes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			    return _htmlAttributes;
		    }
	    }

        /// <summary>
        /// gets the id
        /// </summary>
        public HtmlString ID { get { return new HtmlString(HtmlAttributes.ContainsKey("id") ? HtmlAttributes["id"] : ""); } }
        
        [DefaultValue("")]
        [Description("Gets the control border width.")]
        [Category("ImgEdit Layout")]
        public string BorderWidth { get { return currentBorderWidth; } }
        /// <summary>
        /// method for setting the border width
        /// </summary>
        /// <param name="value">The border Width.</param>
        /// <returns>the border width that was set</returns>
        public string SetBorderWidth(string value)
        {
            // A null value removes the key instead of storing null, while the field is still set
            // to null. So after SetBorderWidth("2px") and then SetBorderWidth(null), the
            // dictionary has no "borderwidth" entry and BorderWidth returns null.
            if (value == null) HtmlAttributes.Remove("borderwidth"); 
            else HtmlAttributes["borderwidth"] = value; 
            return currentBorderWidth = value; 
        }
        [Description("Gets the control border color.")]
        [DefaultValue("")]
        [Category("ImgEdit Layout")]
        public string BorderColor { get { return currentBorderColor; } }
        /// <summary>
        /// method for setting the border color
        /// </summary>
        /// <param name="value">The border color.</param>
        /// <returns>the border color that was set</returns>
        public string SetBorderColor(string value)
        {
            if (value == null) HtmlAttributes.Remove("bordercolor"); 
            else HtmlAttributes["bordercolor"] = value; 
            return currentBorderColor = value;
        }

        [Category("ImgEdit Layout")]
        [DefaultValue("")]
        [Description("Gets the control css class.")]
        public string CssClass { get { return currentCssClass; } }
        /// <summary>
        /// method for setting the css class
        /// </summary>
        /// <param name="value">The css class.</param>
        /// <returns>the css class that was set</returns>
        public string SetCssClass(string value)
        {
            // The dictionary key is the HTML attribute name "class", not the property name, so
            // CssClass and the stored attribute use different names for the same value.
            if (value == null) HtmlAttributes.Remove("class"); 
            else HtmlAttributes["class"] = value; 
            return currentCssClass = value;
        }

        [Category("ImgEdit Layout")]
        [Description("Gets the control width")]
        [DefaultValue("")]
        public string Width { get { return currentWidth; } }
        /// <summary>
        /// method for setting the width
        /// </summary>
        /// <param name="value">The width.</param>
        /// <returns>the width that was set</returns>
        public string SetWidth(string value)
        {
            if (value == null) HtmlAttributes.Remove("width"); 
            else HtmlAttributes["width"] = value; 
            return currentWidth = value;
        }

        [DefaultValue("")]
        [Category("ImgEdit Layout")]
        [Description("Gets the control height.")]
        public string Height { get { return currentHeight; } }
        /// <summary>
        /// method for setting the height
        /// </summary>
        /// <param name="value">The height.</param>
        /// <returns>the height that was set</returns>
        public string SetHeight(string value)
        {
            if (value == null) HtmlAttributes.Remove("height"); 
            else HtmlAttributes["height"] = value; 
            return currentHeight = value;
        }

        [DefaultValue("")]
        [Category("ImgEdit Layout")]
        [Description("Gets the control version.")]
        public HtmlString Version { get { return new HtmlString(localVersion); } }
    

        /// <summary>
        /// Overwrites any existing entry whose key differs only in case, and returns this so that
        /// calls can be chained.
        /// </summary>
        private ImgEdit setAttribute(string name, string value)
        {
            HtmlAttributes[name] = value;
			return this;
        }

        /// <summary>
        /// Stays null until ImgEditManager assigns it. Because it is static, the last assignment is
        /// the one every instance sees.
        /// </summary>
        public static bool? ValidateLicense = null;

        private string _nonce;

        private System.Collections.Specialized.NameValueCollection appSettings = default(System.Collections.Specialized.NameValueCollection); 
        public HtmlString GetLicenseKey 
        {
            get 
            {
                // The settings collection is fetched once per instance and then reused by later
                // reads of GetLicenseKey.
                if (appSettings == null) appSettings = WebConfigurationManager.AppSettings;
                // A missing or empty UltimateWebEditLicenseKey entry gives an empty HtmlString
                // instead of null.
                return new HtmlString(string.IsNullOrEmpty(appSettings["UltimateWebEditLicenseKey"]) ? "" : appSettings["UltimateWebEditLicenseKey"]);
            }
        } 
        /// <summary>
        /// Builds a licensing error address whose query string carries the Version, the license key
        /// and the result of BytesToString on the executing assembly's public key token.
        /// </summary>
        public HtmlString GetLicenseError { get { return new HtmlString(string.Format("http://licensing.example/licensing/licenseerror/?p=MvcImgEdit&v={0}&k={1}&s={2}", Version, GetLicenseKey, Assembly.GetExecutingAssembly().GetName().GetPublicKeyToken().BytesToString())); } } 

	    public ImgEdit(){ localVersion = typeof(ImgEdit).Assembly.GetName().Version.ToString(); }
	    /// <summary>
	    /// Chains to the parameterless constructor so that localVersion is set before the helper is
	    /// stored.
	    /// </summary>
	    public ImgEdit(HtmlHelper helper) : this() { currentHelper = helper; }

		private static string _currentClass = "CyraNia.Web.Imaging.Mvc.ImgEdit";

        /// <summary>
        /// Provider named by the LicenseProvider attribute on ImgEdit. GetLicense ignores all of
        /// its arguments and returns whatever the imgEditLicense field holds.
        /// </summary>
        internal class EditorLicenseProvider : LicenseProvider
        {
            System.ComponentModel.LicenseContext context = null;
            Type type = null;
            ApplicationSecurity security1 = default(ApplicationSecurity);

            EditorLicense imgEditLicense = default(EditorLicense);

            public override global::System.ComponentModel.License GetLicense(global::System.ComponentModel.LicenseContext context, Type type, object instance, bool allowExceptions)
            {
			    return imgEditLicense;
            }

	        private bool ValidateLicense(System.ComponentModel.LicenseUsageMode contextUsageMode) { return true; }
        }

        /// <summary>
        /// The license key can be set only through the constructor. The remaining flags are changed
        /// through internal Get and Set pairs, so only code in this assembly can modify them.
        /// </summary>
        internal class EditorLicense : License
        {
            private string _licenseKey;
            private string _licensee;
            private string _product;
            private bool _isTrial;
            private bool _isValid;
            private bool _isLocked;

            public override string LicenseKey { get { return _licenseKey; } }

            internal string GetLicensee() { return _licensee; }
            internal void SetLicensee(string value) { _licensee = value; }
            internal string GetProduct() { return _product; }
            internal void SetProduct(string value) { _product = value; }
            internal bool GetIsTrial() { return _isTrial; }
            internal void SetIsTrial(bool value) { _isTrial = value; }
            internal bool GetIsValid() { return _isValid; }
            internal void SetIsValid(bool value) { _isValid = value; }
            internal bool GetIsLocked() { return _isLocked; }
            internal void SetIsLocked(bool value) { _isLocked = value; }

            internal EditorLicense() { }
            internal EditorLicense(string licenseKey)
            {
                _licenseKey = licenseKey;
            }

            /// <summary>
            /// Every field is a string or a bool, so there is nothing to release here.
            /// </summary>
            public override void Dispose() { }
        }
    }
}
