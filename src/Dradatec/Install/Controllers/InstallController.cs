/*
 * Serves the install view and two POST actions whose JSON replies both come from InstallCheckJson with no
 * arguments.
 */
using System.Web.Mvc;

namespace Dradatec.Install.Controllers
{
    public partial class InstallController : Controller
    {
        #region 系统安装
        /// <summary>
        /// 系统安装视图
        /// </summary>
        public ActionResult Index()
        {
            return View();
        }
        #endregion

        #region 表单操作
        /// <summary>
        /// Marked POST only, so a plain GET link cannot reach it.
        /// </summary>
        [HttpPost]
        public JsonResult IsSetConfiged()
        {
            return InstallCheckJson();
        }

        [HttpPost]
        public JsonResult IsConnected()
        {
            return InstallCheckJson();
        }
        #endregion

    }
}
