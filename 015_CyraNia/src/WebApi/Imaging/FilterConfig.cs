using System.Web;
using System.Web.Mvc;

namespace CyraNia.WebApi.Imaging
{
    public class FilterConfig
    {
        /// <summary>
        /// Registers no MVC filters, so the global filter collection stays empty.
        /// </summary>
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
       
        }
    }
}
