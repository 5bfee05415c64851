/*
 * Registers the Admin MVC area. URLs of the form Admin/{controller}/{action}/{id} default to
 * Home/Index, and controllers are looked up only in the namespace listed in the route.
 */
using System.Web.Mvc;

namespace Dradatec.WebFrame.Areas.Admin
{
    public class ManageAreaRegistration : AreaRegistration
    {
        public override string AreaName
        {
            get
            {
                return "Admin";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context)
        {
            context.MapRoute(
                AreaName,
                this.AreaName + "/{controller}/{action}/{id}",
                new { area = AreaName, controller = "Home", action = "Index", id = UrlParameter.Optional },
                new[] { "Dradatec.Information.WebUI.Admin.Controllers" }
            );
        }
    }
}
