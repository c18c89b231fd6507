using System.Web;
using System.Web.Http;
using CyraNia.Utilities;
using System.Web.Http.Cors;
using System.Web.Http.Routing;

namespace CyraNia.WebApi.Imaging
{
    public static class WebApiConfig
    {
        /// <summary>
        /// Both prefixes always return null, so callers must handle a null route prefix.
        /// </summary>
        public static string UrlPrefix { get { return null; } }
        public static string UrlPrefixRelative { get { return null; } }
        /// <summary>
        /// Registers nothing, so no Web API routes or CORS settings are added here.
        /// </summary>
        public static void Register(HttpConfiguration config)
        {
        }
    }
}
