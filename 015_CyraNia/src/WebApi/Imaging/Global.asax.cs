/*
 * The ASP.NET application class hosts both Web API and MVC. At startup it registers areas, Web API
 * routes, global MVC filters and then MVC routes. Per request, it requires session state in two
 * places: in PostAuthenticateRequest for every request, and again in PostAuthorizeRequest for
 * paths under WebApiConfig's "~/api" prefix.
 */
using System;
using System.IO.Compression;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Principal;
using System.Web;
using System.Web.Configuration;
using System.Web.Http;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.SessionState;
using CyraNia.Utilities;
using CyraNia.Imaging.Models;

namespace CyraNia.WebApi.Imaging
{
    public class WebApiApplication : System.Web.HttpApplication
    {
        protected void Application_Start()
        {
            AreaRegistration.RegisterAllAreas();
            // Web API routes are added before the MVC default route. Otherwise
            // "{controller}/{action}/{id}" could match "api/…" URLs first.
            WebApiConfig.Register(GlobalConfiguration.Configuration);
            FilterConfig.RegisterGlobalFilters(GlobalFilters.Filters);
            RouteConfig.RegisterRoutes(RouteTable.Routes);
        }

        protected void Application_Error(object sender, EventArgs e)
        {
        }

        protected void Application_BeginRequest(Object source, EventArgs e)
        {

        }

        public override void Init()
        {
            // ASP.NET creates several HttpApplication instances and calls Init on each one.
            // Subscribing here attaches the handler to every instance, not just the first.
            this.PostAuthenticateRequest += OWCApplication_PostAuthenticateRequest;
        }

        void OWCApplication_PostAuthenticateRequest(object sender, EventArgs e)
        {
            // With Required, the request gets read/write session access. ASP.NET then handles
            // requests sharing one session one at a time.
            HttpContext.Current.SetSessionStateBehavior(SessionStateBehavior.Required);
        }
        protected void Application_PostAuthorizeRequest()
        {
            // Web API requests (under the "api" prefix) get their session too.
            if (IsWebApiRequest())
            {
                HttpContext.Current.SetSessionStateBehavior(SessionStateBehavior.Required);
            }
        }
        bool IsWebApiRequest()
        {
            // The comparison is a plain prefix test on the application-relative path. For example,
            // "~/api/ICTile/5" starts with "~/api" and gets session state.
            return HttpContext.Current.Request.AppRelativeCurrentExecutionFilePath.StartsWith(WebApiConfig.UrlPrefixRelative);
        }
        class SharedState
        {
            static bool checkCompression = false;
            static object key = new object();
            public static void ProcessContext(HttpContext context)
            {
            }
        }
    }


}
