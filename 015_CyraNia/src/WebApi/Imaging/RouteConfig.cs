using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using CyraNia.Utilities;

namespace CyraNia.WebApi.Imaging
{
    public class RouteConfig
    {
        /// <summary>
        /// Maps the MVC controllers; the application's home is ICHomeApi's Index.
        /// </summary>
        public static void RegisterRoutes(RouteCollection routes)
        {
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");
            routes.MapRoute("Default", "{controller}/{action}/{id}", new { controller = "ICHomeApi", action = "Index", id = UrlParameter.Optional });
        }
    }
}
