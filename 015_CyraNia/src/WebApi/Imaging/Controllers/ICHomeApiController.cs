using System;
using System.Web;
using System.Web.Mvc;

namespace CyraNia.WebApi.Imaging.Controllers
{
    public class ICHomeApiController : Controller
    {
        /// <summary>
        /// The service's home page.
        /// </summary>
        public ActionResult Index()
        {
            return View();
        }

    }
}
