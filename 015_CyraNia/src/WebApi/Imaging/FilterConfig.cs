using System.Web;
using System.Web.Mvc;

namespace CyraNia.WebApi.Imaging
{
    public class FilterConfig
    {
        /// <summary>
        /// Registers the MVC error handling filter.
        /// </summary>
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            filters.Add(new HandleErrorAttribute());
        }
    }
}
