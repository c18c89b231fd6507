using System.Web;
using System.Web.Http;
using CyraNia.Utilities;
// System.Web.Http.Cors (Microsoft.AspNet.WebApi.Cors) is not to be had here: no CORS settings.
using System.Web.Http.Routing;

namespace CyraNia.WebApi.Imaging
{
    public static class WebApiConfig
    {
        /// <summary>
        /// The Web API controllers' route prefix, and the same as an application-relative path.
        /// </summary>
        public static string UrlPrefix { get { return "api"; } }
        public static string UrlPrefixRelative { get { return "~/api"; } }
        /// <summary>
        /// Maps the Web API controllers under the "api" prefix.
        /// </summary>
        public static void Register(HttpConfiguration config)
        {
            config.Routes.MapHttpRoute("DefaultApi", UrlPrefix + "/{controller}/{id}", new { id = RouteParameter.Optional });
        }
    }
}
