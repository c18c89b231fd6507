using CyraNia.Environment;
using System;
using System.ComponentModel;
using System.Security.Permissions;
using System.Web;
using System.Web.Mvc;

namespace CyraNia.Web.Imaging.Mvc
{
    public static class HtmlHelperExtensions
    {
        internal static string ResolveResource(this HtmlHelper helper, Type type, string resourceName)
        {
            return null;
        }

        private static ImgThumbnails manager;
        /// <summary>
        /// This is readonly, so it is assigned only in the static constructor.
        /// </summary>
        private static readonly System.Func<System.Type, string, bool, string> resourceResolver;

        public static ImgThumbnails ImgThumbnailsManager(this HtmlHelper helper)
        {
            return null;
        }

        public static ImgThumbnails ImgThumbnailsManager(this HtmlHelper helper, bool validateLicense)
        {
            return null;
        }

        /// <summary>
        /// This runs once per AppDomain before first use of the class, so the resolver is built a
        /// single time and shared by all requests.
        /// </summary>
        static HtmlHelperExtensions()
        {
            manager = null;
            resourceResolver = HtmlHelperExtensions.CreateResourceResolver();
        }

        private static System.Func<System.Type, string, bool, string> CreateResourceResolver()
        {
            return null;
        }
    }

    [LicenseProvider(typeof(ImgThumbnails.ThumbnailLicenseProvider))]
    [Description("CyraNia Image Thumbnails Component.")]
    [AspNetHostingPermission(SecurityAction.InheritanceDemand, Level = AspNetHostingPermissionLevel.Minimal)]
    [AspNetHostingPermission(SecurityAction.Demand, Level = AspNetHostingPermissionLevel.Minimal)]
    public partial class ImgThumbnails
    {
        private ThumbnailLicense license;
        private string licenseText;

        /// <summary>
        /// Nullable, so "never set" can be told apart from an explicit false.
        /// </summary>
        public static bool? ValidateLicense;

        public ImgThumbnails()
        {
            // LicenseManager.Validate throws a LicenseException when no valid license can be
            // granted, so construction fails instead of yielding an unlicensed instance. The cast
            // assumes the provider hands back a ThumbnailLicense.
            license = (ThumbnailLicense)LicenseManager.Validate(typeof(ImgThumbnails), this);
        }

        public ImgThumbnails(System.Web.Mvc.HtmlHelper helper, bool validadeLicense = true)
        {
            // This validates the runtime type, so a derived class is checked under its own type
            // rather than ImgThumbnails.
            license = (ThumbnailLicense)LicenseManager.Validate(this.GetType(), this);
            // ValidateLicense is static, so each construction overwrites the flag for every
            // instance and every request in the AppDomain, not just this helper.
            ValidateLicense = validadeLicense;
            this.helper = helper;
           

        }
        
        #region Imaging Components Props

        #region Getters and Setters
        private System.Collections.Generic.IDictionary<string, string> GetHtmlAttributes()
        {
            return null;
        }

        public HtmlString GetLicenseKey
        {
            get
            {
                string str = "";

                // Any failure reading the key is swallowed, so the page still renders and shows an
                // empty key.
                try
                {
                    str = license.GetKey();
                }
                catch {}
             

                // HtmlString is written to Razor output without HTML encoding, so the key text
                // goes into the page as is.
                return new HtmlString(str);
            }
        }

        public HtmlString GetLicenseError
        {
            get
            {
                string str = "";

                // The key is read only to provoke the exception. On success the error text stays
                // empty.
                try
                {
                    license.GetKey();
                }
                catch (Exception ex)
                {
                    // Newlines are stripped so the message renders as one line inside markup or
                    // script.
                    str = ex.Message.Replace("\n","");
                }

                return new HtmlString(str);
            }
        }

        public HtmlString ID
        {
            get
            {
                return new HtmlString("");
            }
        }

        [Description("Gets the control border width.")]
        [Category("ImgThumbnails Layout")]
        [DefaultValue("")]
        public string BorderWidth
        {
            get
            {
                return "";
            }
        }

        public string SetBorderWidth(string value)
        {
            return "";
        }

        [Category("ImgThumbnails Layout")]
        [DefaultValue("")]
        [Description("Gets the control border color.")]
        public string BorderColor
        {
            get
            {
                return "";
            }
        }

        public string SetBorderColor(string value)
        {
            return "";
        }

        [DefaultValue("")]
        [Category("ImgThumbnails Layout")]
        [Description("Gets the control css class.")]
        public string CssClass
        {
            get
            {
                return "";
            }
        }

        public string SetCssClass(string value)
        {
            return "";
        }

        [Category("ImgThumbnails Layout")]
        [Description("Gets the control width")]
        [DefaultValue("")]
        public string Width
        {
            get
            {
                return "";
            }
        }

        public string SetWidth(string value)
        {
            return "";
        }

        [Category("ImgThumbnails Layout")]
        [Description("Gets the control height.")]
        [DefaultValue("")]
        public string Height
        {
            get
            {
                return "";
            }
        }

        public string SetHeight(string value)
        {
            return "";
        }
        #endregion

        #endregion

        #region Private Functions
        private static readonly string typeName;

        private System.Web.UI.WebControls.Style style;

        private ImgThumbnails SetAttribute(string name, string value)
        {
            return this;
        }

        private string scriptPath;

        private System.Web.Mvc.HtmlHelper helper;

        private static string ResolveResourceUrl(System.Type type, string resourceName)
        {
            return "";
        }

        private string borderWidth;

        private string borderColor;

        private string cssClass;

        private string width;

        private string height;

        private string controlId;

        private ImgThumbnails SetControlId(string id)
        {
            return this;
        }
        #endregion
        
        #region Public and Internal Functions
        public ImgThumbnails ScriptResource()
        {
           
            return this;
        }

        public HtmlString Include()
        {
            return new HtmlString("");
        }

        public HtmlString Render(string id)
        {
            return new HtmlString("");
        }

        #endregion

        /// <summary>
        /// This runs once per AppDomain before any instance constructor, so ValidateLicense starts
        /// as null until the first helper constructor sets it.
        /// </summary>
        static ImgThumbnails()
        {
            // Null means no constructor has chosen a validation setting yet, as distinct from true
            // or false.
            ValidateLicense = null;
            // typeName is readonly, so this value is fixed after static initialisation.
            typeName = "CyraNia.Web.Imaging.Mvc.ImgThumbnails";
        }
    }
}
