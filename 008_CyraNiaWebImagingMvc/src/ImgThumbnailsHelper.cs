/*
 * Lets an MVC view build an ImgThumbnails control and write it as markup. ImgThumbnailsManager
 * makes a new instance, whose constructor gets a ThumbnailLicense through LicenseManager. The SetX
 * methods store layout strings that GetHtmlAttributes turns into the element's attributes. Render
 * writes a div plus a script that creates the client component with the element id and the licence
 * key, and Include writes the tag that loads the embedded client script through a WebResource
 * address. Static state is shared by all requests: manager keeps the latest instance, and
 * ValidateLicense keeps the latest flag.
 */
using CyraNia.Environment;
using System;
using System.ComponentModel;
using System.Security.Permissions;
using System.Web;
using System.Web.Mvc;
using System.Text;
using System.Collections.Generic;

namespace CyraNia.Web.Imaging.Mvc
{
    // CyraNia.Environment also holds a global namespace LicenseManager (its licence-service proxy).
    using LicenseManager = System.ComponentModel.LicenseManager;

    public static partial class HtmlHelperExtensions
    {
        /// <summary>
        /// The helper argument is not used, and ResolveResourceUrl passes null for it. The
        /// unencoded address is requested because Include encodes it itself.
        /// </summary>
        internal static string ResolveResource(this HtmlHelper helper, Type type, string resourceName)
        {
            return resourceResolver(type, resourceName, false);
        }

        /// <summary>
        /// Static, so it holds whichever instance the latest ImgThumbnailsManager call made, across
        /// all views and requests.
        /// </summary>
        private static ImgThumbnails manager;
        private static readonly System.Func<System.Type, string, bool, string> resourceResolver;

        /// <summary>
        /// Same as the overload below with licence validation requested.
        /// </summary>
        public static ImgThumbnails ImgThumbnailsManager(this HtmlHelper helper)
        {
            return ImgThumbnailsManager(helper, true);
        }

        public static ImgThumbnails ImgThumbnailsManager(this HtmlHelper helper, bool validateLicense)
        {
            // A new instance on every call, replacing the one kept in manager.
            manager = new ImgThumbnails(helper, validateLicense);
            return manager;
        }

        static HtmlHelperExtensions()
        {
            manager = null;
            // Built once, so every ResolveResource call shares the same delegate.
            resourceResolver = HtmlHelperExtensions.CreateResourceResolver();
        }

        /// <summary>
        /// Address (WebResource.axd) of a resource embedded in a type's assembly, as a page's
        /// client script manager gives it; the flag asks for it HTML-encoded.
        /// </summary>
        private static System.Func<System.Type, string, bool, string> CreateResourceResolver()
        {
            return (type, resourceName, htmlEncoded) =>
            {
                // A new Page is made on each call only to reach its ClientScript; nothing else
                // from it is used.
                string url = new System.Web.UI.Page().ClientScript.GetWebResourceUrl(type, resourceName);
                return htmlEncoded ? HttpUtility.HtmlAttributeEncode(url) : url;
            };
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
        /// Null until the helper constructor runs, then holds the flag from the most recent such
        /// construction for all instances.
        /// </summary>
        public static bool? ValidateLicense;

        public ImgThumbnails()
        {
            // The provider returns a ThumbnailLicense even when it is invalid, so this cast holds
            // and an invalid licence surfaces only when GetKey is called.
            license = (ThumbnailLicense)LicenseManager.Validate(typeof(ImgThumbnails), this);
        }

        public ImgThumbnails(System.Web.Mvc.HtmlHelper helper, bool validadeLicense = true)
        {
            license = (ThumbnailLicense)LicenseManager.Validate(this.GetType(), this);
            // Written on the static field, so it also changes what every other instance sees.
            ValidateLicense = validadeLicense;
            this.helper = helper;
           

        }
        
        #region Imaging Components Props

        #region Getters and Setters
        /// <summary>
        /// The element's attributes: id, class and the layout as its style.
        /// </summary>
        private System.Collections.Generic.IDictionary<string, string> GetHtmlAttributes()
        {
            // Only non-empty values become attributes. For example, border width "1px" and width
            // "100px" give style "border-width:1px;border-style:solid;width:100px;", always in the
            // order border width, border colour, width, height.
            Dictionary<string, string> attributes = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(controlId)) attributes["id"] = controlId;
            if (!string.IsNullOrEmpty(cssClass)) attributes["class"] = cssClass;
            string css = (string.IsNullOrEmpty(borderWidth) ? "" : "border-width:" + borderWidth + ";border-style:solid;")
                + (string.IsNullOrEmpty(borderColor) ? "" : "border-color:" + borderColor + ";")
                + (string.IsNullOrEmpty(width) ? "" : "width:" + width + ";")
                + (string.IsNullOrEmpty(height) ? "" : "height:" + height + ";");
            // With all four layout values empty, no style attribute is written.
            if (css.Length != 0) attributes["style"] = css;
            return attributes;
        }

        public HtmlString GetLicenseKey
        {
            get
            {
                string str = "";

                try
                {
                    // An invalid licence makes GetKey throw. The exception is swallowed so the key
                    // reads as empty, and Render then passes '' to the client component.
                    str = license.GetKey();
                }
                catch {}
             

                return new HtmlString(str);
            }
        }

        public HtmlString GetLicenseError
        {
            get
            {
                string str = "";

                try
                {
                    // Called only for its exception. A valid licence leaves the result empty.
                    license.GetKey();
                }
                catch (Exception ex)
                {
                    // Newlines are removed so the message stays on one line where it is written
                    // into the page.
                    str = ex.Message.Replace("\n","");
                }

                return new HtmlString(str);
            }
        }

        public HtmlString ID
        {
            get
            {
                // Empty until Render or SetControlId has stored an id.
                return new HtmlString(controlId ?? "");
            }
        }

        [Description("Gets the control border width.")]
        [Category("ImgThumbnails Layout")]
        [DefaultValue("")]
        public string BorderWidth
        {
            get
            {
                return borderWidth ?? "";
            }
        }

        public string SetBorderWidth(string value)
        {
            // The stored value is read back through the getter, so null comes back as "".
            return SetAttribute("border-width", value).BorderWidth;
        }

        [Category("ImgThumbnails Layout")]
        [DefaultValue("")]
        [Description("Gets the control border color.")]
        public string BorderColor
        {
            get
            {
                return borderColor ?? "";
            }
        }

        public string SetBorderColor(string value)
        {
            return SetAttribute("border-color", value).BorderColor;
        }

        [DefaultValue("")]
        [Category("ImgThumbnails Layout")]
        [Description("Gets the control css class.")]
        public string CssClass
        {
            get
            {
                return cssClass ?? "";
            }
        }

        public string SetCssClass(string value)
        {
            return SetAttribute("class", value).CssClass;
        }

        [Category("ImgThumbnails Layout")]
        [Description("Gets the control width")]
        [DefaultValue("")]
        public string Width
        {
            get
            {
                return width ?? "";
            }
        }

        public string SetWidth(string value)
        {
            return SetAttribute("width", value).Width;
        }

        [Category("ImgThumbnails Layout")]
        [Description("Gets the control height.")]
        [DefaultValue("")]
        public string Height
        {
            get
            {
                return height ?? "";
            }
        }

        public string SetHeight(string value)
        {
            return SetAttribute("height", value).Height;
        }
        #endregion

        #endregion

        #region Private Functions
        private static readonly string typeName;

        private System.Web.UI.WebControls.Style style;

        /// <summary>
        /// Names not listed fall through and change nothing. Returning this lets the SetX methods
        /// read the new value straight back.
        /// </summary>
        private ImgThumbnails SetAttribute(string name, string value)
        {
            switch (name)
            {
                case "border-width": borderWidth = value; break;
                case "border-color": borderColor = value; break;
                case "class": cssClass = value; break;
                case "width": width = value; break;
                case "height": height = value; break;
                case "id": controlId = value; break;
            }
            return this;
        }

        /// <summary>
        /// Null until ScriptResource runs. Include fills it on first use.
        /// </summary>
        private string scriptPath;

        private System.Web.Mvc.HtmlHelper helper;

        private static string ResolveResourceUrl(System.Type type, string resourceName)
        {
            return HtmlHelperExtensions.ResolveResource(null, type, resourceName);
        }

        private string borderWidth;

        private string borderColor;

        private string cssClass;

        private string width;

        private string height;

        private string controlId;

        private ImgThumbnails SetControlId(string id)
        {
            return SetAttribute("id", id);
        }
        #endregion
        
        #region Public and Internal Functions
        /// <summary>
        /// Takes the address of the embedded client script.
        /// </summary>
        public ImgThumbnails ScriptResource()
        {
            // The resource name is typeName plus ".js", that is
            // "CyraNia.Web.Imaging.Mvc.ImgThumbnails.js", looked up in this type's assembly.
            scriptPath = ResolveResourceUrl(typeof(ImgThumbnails), typeName + ".js");
            return this;
        }

        /// <summary>
        /// The script element that loads the client script.
        /// </summary>
        public HtmlString Include()
        {
            // Resolves the address lazily if ScriptResource was not called first.
            if (scriptPath == null) ScriptResource();
            return new HtmlString("<script src=\"" + HttpUtility.HtmlAttributeEncode(scriptPath) + "\" type=\"text/javascript\"></script>");
        }

        /// <summary>
        /// The control's element, and the script that makes its client component on it with the
        /// licence key.
        /// </summary>
        public HtmlString Render(string id)
        {
            // The id is stored before the attributes are built, so the div carries it.
            SetControlId(id);
            StringBuilder html = new StringBuilder("<div");
            foreach (KeyValuePair<string, string> attribute in GetHtmlAttributes())
                html.Append(" ").Append(attribute.Key).Append("=\"").Append(HttpUtility.HtmlAttributeEncode(attribute.Value)).Append("\"");
            // The id and key go into single-quoted script literals, hence the script-string
            // encoding. For example, Render("thumbs") with key K gives <div id="thumbs"></div>
            // followed by a script running new CyraNia.Web.Imaging.Mvc.ImgThumbnails('thumbs',
            // 'K').
            html.Append("></div><script type=\"text/javascript\">new ").Append(typeName).Append("('")
                .Append(HttpUtility.JavaScriptStringEncode(id)).Append("', '").Append(HttpUtility.JavaScriptStringEncode(GetLicenseKey.ToString())).Append("');</script>");
            return new HtmlString(html.ToString());
        }

        #endregion

        static ImgThumbnails()
        {
            ValidateLicense = null;
            // The same name serves as the embedded script's resource stem and as the client
            // constructor called by Render.
            typeName = "CyraNia.Web.Imaging.Mvc.ImgThumbnails";
        }
    }
}
