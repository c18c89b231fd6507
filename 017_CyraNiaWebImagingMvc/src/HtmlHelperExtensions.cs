/*
 * Gives an MVC HtmlHelper a way to create an ImgEdit bound to that helper and keeps the most
 * recent one in a static field, which is shared by every caller in the application domain.
 */
namespace CyraNia.Web.Imaging.Mvc
{
    using System;
    using System.Web.Mvc;
    public static partial class HtmlHelperExtensions
    {
        private static ImgEdit _currentImgEdit = null;
        /// <summary>
        /// The resolver is built once, when the class is first initialized, and is then reused;
        /// GetResourceName passes false as its third argument on every call.
        /// </summary>
        private static readonly Func<Type, string, bool, string> imgEditResourceResolver = GetResourceResolver();

        /// <summary>
        /// Each overload makes a new ImgEdit on the helper (the second sets ImgEdit.ValidateLicense first).
        /// </summary>
        public static ImgEdit ImgEditManager(this HtmlHelper helper)
        {
            return ImgEditManager(helper, true);
        }

        public static ImgEdit ImgEditManager(this HtmlHelper helper, bool validateLicense)
        {
            // ValidateLicense is a static field, so this value applies to every ImgEdit and not
            // only to the instance created on the next line.
            ImgEdit.ValidateLicense = validateLicense;
            _currentImgEdit = new ImgEdit(helper);
            return _currentImgEdit;
        }

        private static Func<Type, string, bool, string> GetResourceResolver()
        {
            return CreateResourceResolver();
        }

        static internal string GetResourceName(this HtmlHelper helper, Type type, string file)
        {
            return imgEditResourceResolver(type, file, false);
        }
    }
}
