/*
 * System configuration page. Index adds SysInformation to ViewBag and the full config dictionary
 * to the model; Modify saves one MisConfig through CoreService.
 */
using System.Web.Mvc;
using Dradatec.Information.Refer;
using Dradatec.Information.Modules;
using Dradatec.Information.Services;

namespace Dradatec.WebFrame.WebUI.Controllers
{
    /// <summary>
    /// 系统配置
    /// </summary>
    public class MisConfigController : ConfigController
    {
        #region 菜单

        /// <summary>
        /// 列表
        /// </summary>
        /// <param name="cfgInfo"></param>
        /// <returns></returns>
        public override ActionResult Index(ConfigDto cfgInfo)
        {
            SysInformation info = new SysInformation(HttpContext);
            ViewBag.SysInformation = info;
            cfgInfo.MisConfigDictionary = CoreService.Instance.GetConfigDictionary();
            return View(cfgInfo);
        }
        #endregion

        #region 修改

        [HttpPost]
        public override JsonResult Modify(MisConfig cfg)
        {
            CoreService.Instance.ModifyConfig(cfg);
            // Success is reported whenever ModifyConfig returns; any exception it raises
            // propagates to MVC.
            return Json(new { success = true, message = "操作成功" });
        }
        #endregion
    }
}
