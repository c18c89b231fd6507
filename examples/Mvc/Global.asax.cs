using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace CyraNia.Examples.Mvc
{
    /// <summary>
    /// The example's MVC application: one route to the page that uses the helpers.
    /// </summary>
    public class ExampleApplication : HttpApplication
    {
        protected void Application_Start()
        {
            RouteTable.Routes.IgnoreRoute("{resource}.axd/{*pathInfo}");
            RouteTable.Routes.MapRoute("Default", "{controller}/{action}", new { controller = "Home", action = "Index" });
        }
    }

    public class HomeController : Controller
    {
        public ActionResult Index()
        {
            return View();
        }
    }
}
