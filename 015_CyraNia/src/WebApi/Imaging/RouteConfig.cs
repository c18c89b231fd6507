using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using CyraNia.Utilities;

namespace CyraNia.WebApi.Imaging
{
    public class RouteConfig
    {
        /// <summary>
        /// Adds no MVC routes, so none are mapped by this method.
        /// </summary>
        public static void RegisterRoutes(RouteCollection routes)
        {
        }
    }
}
