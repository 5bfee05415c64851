/*
 * Serves the site home page by rendering the Home/Index view through its full path rather than a
 * Site view.
 */
using System.Web.Mvc;

namespace Dradatec.WebFrame.Site
{
    /// <summary>
    /// 站点首页:区域外的 Home 控制器被转向 Site/Index
    /// </summary>
    public class SiteController : Dradatec.Information.WebBasics.SiteController
    {
        [HttpGet]
        public ActionResult Index()
        {
            return View("~/Views/Home/Index.cshtml");
        }
    }
}
