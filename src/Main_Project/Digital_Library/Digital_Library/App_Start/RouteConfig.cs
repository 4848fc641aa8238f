/*
 * Registers a single conventional MVC route: a bare URL goes to User/Index, and a path such as
 * /Book/Details/5 supplies controller, action and id.
 */
using System.Web.Mvc;
using System.Web.Routing;

namespace Digital_Library
{
    public class RouteConfig
    {
        public static void RegisterRoutes(RouteCollection routes)
        {
            routes.MapRoute(
                name: "Default",
                url: "{controller}/{action}/{id}",
                defaults: new { controller = "User", action = "Index", id = UrlParameter.Optional }
            );
        }
    }
}
