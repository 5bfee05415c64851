using System.Linq;
using System.Web.Mvc;
using System.Web.Routing;
using Dradatec.Information.WebBasics;

namespace Dradatec.WebFrame
{
    public class RouteConfig
    {
        public static void RegisterRoutes(RouteCollection routes)
        {
            routes.MapRoute(
       name: "Default",
       url: "{controller}/{action}/{id}",
       defaults: new { controller = "Home", action = "Index", id = UrlParameter.Optional },
       namespaces: NamespaceHelper.Namespaces.ToArray()
   ).DataTokens["UseNamespaceFallback"] = false;

        }
    }
}
