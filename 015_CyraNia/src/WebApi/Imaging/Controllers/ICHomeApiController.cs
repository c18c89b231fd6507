using System;
using System.Web;
using System.Web.Mvc;

namespace CyraNia.WebApi.Imaging.Controllers
{
    public class ICHomeApiController : Controller
    {
        /// <summary>
        /// Returns null, so MVC writes an empty response for this action.
        /// </summary>
        public ActionResult Index()
        {
            return null;
        }

    }
}
