using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace Rentetia.Portal.Web
{
    /// <summary>
    /// The web application: MVC pages by the default route; the .svc services and the handlers
    /// are left to ASP.NET (Web.config).
    /// </summary>
    public class MvcApplication : HttpApplication
    {
        public static void RegisterRoutes(RouteCollection routes)
        {
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");
            routes.IgnoreRoute("{resource}.svc/{*pathInfo}");
            routes.IgnoreRoute("Handlers/{*pathInfo}");

            routes.MapRoute(
                "Default",
                "{controller}/{action}/{id}",
                new { controller = "Test", action = "Index", id = UrlParameter.Optional });
        }

        protected void Application_Start()
        {
            RegisterRoutes(RouteTable.Routes);
        }
    }
}
