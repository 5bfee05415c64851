/*
 * Serves the admin configuration pages on top of ConfigController. The base class's inherited
 * config is read from MisSettingService as a MisSettingEntity and cast to BaseConfig. Index shows
 * SystemManager.Config, or the Error view when that config is null. Modify passes the posted
 * settings, together with the current Account, to the service and returns the service's result as
 * JSON. SetInheritConfig does nothing, and Custom and ConfigCenter only render their views.
 */
using System;
using System.Web.Mvc;
using MisSettingEntity = Dradatec.Information.Entitys.MisSettingEntity;
using BaseConfig = Dradatec.Information.Common.BaseConfig;
using Util;
using Util.Common;
using Dradatec.Application;
using Dradatec.Information.WebBasics;
using Dradatec.Application.WebBasics;
using Dradatec.Information.Services;
using Dradatec.Information.WebUI.Common;

namespace Dradatec.Information.WebUI.Admin.Controllers {
    /// <summary>
    /// 后台配置
    /// </summary>
    public class MisConfigController:ConfigController {
        /// <summary>
        /// 配置
        /// </summary>
        public override BaseConfig GetInheritConfig() {
            // A new service is built on each call, so nothing is cached here, and the cast returns
            // the settings entity as the base type that the override must return.
            return (BaseConfig)new MisSettingService().GetConfig<MisSettingEntity>();
        }

        /// <summary>
        /// 设置父类配置信息
        /// </summary>
        public override void SetInheritConfig() {
        }

        /// <summary>
        /// 配置参数
        /// </summary>
        /// <returns>视图结果</returns>
        public override ActionResult Index(ConfigViewInfo cfgInfo) {
            var data = SystemManager.Config;
            // The error text is put in ViewBag on every call, before the null check, so both the
            // Error view and the normal view receive it.
            ViewBag.Error = Resources.NullException.FormatWith(Resources.TargetOperate, Resources.SystemConfig);
            return data == null ? View("Error") : View(data);
        }

        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="cfg">配置信息</param>
        /// <returns>JSON</returns>
        [LogicValidator(UserLevel = UserLevel.SystemAdmin)]
        [HttpPost]
        public override JsonResult Modify(MisSettingEntity cfg) {
            var result = new MisSettingService().UpdateConfig(Account, cfg);
            return Json(result);
        }

        /// <returns>视图结果</returns>
        public override ActionResult Custom(MisSettingEntity cfg) {
            // The posted cfg is not used; the view is rendered with no model.
            return View();
        }

        #region 配置中心
        /// <summary>
        /// 配置中心
        /// </summary>
        /// <returns>视图结果</returns>
        public ActionResult ConfigCenter() {
            return View();
        }
        #endregion
        
    }
}
