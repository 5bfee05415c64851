/*
 * Site settings pages. GetConfig returns the configuration currently held by ConfigState.
 * SetConfig points ConfigState at Config.config under App_Data and then calls Create. Index and
 * Modify only defer to ConfigController.
 */
using System;
using System.Linq;
using System.Web;
using Util;
using Util.Data;
using Dradatec.Information.Refer;
using Dradatec.Information.Service;
using Dradatec.Information.Modules;
using System.Web.Mvc;

namespace Dradatec.WebFrame.WebUI.Controllers
{
    /// <summary>
    /// 系统基本设置控制器
    /// </summary>
    public class CmsConfigController : ConfigController {
        /// <summary>
        /// 返回网站配置
        /// </summary>
        public override Information.Config.SysConfig GetConfig() {
            return ConfigState.Config;
        }

        /// <summary>
        /// 设置配置
        /// </summary>
        public override void SetConfig() {
            // MapPath needs the current request's server object, and FilePath is set before Create
            // so Create works with that file.
            var path = HttpContext.Server.MapPath( "~/App_Data/Config.config" );
            ConfigState.FilePath = path;
            ConfigState.Create();
        }

        /// <summary>
        /// 菜单页
        /// </summary>
        /// <returns></returns>
        public override ActionResult Index( ConfigDto cfgInfo ) {
            return base.Index( cfgInfo );
        }

        /// <summary>
        /// 修改配置
        /// </summary>
        /// <param name="cfg">配置</param>
        /// <returns></returns>
        [HttpPost]
        public override JsonResult Modify( MisConfig cfg ) {
            // The override re-declares HttpPost on this action and hands the bound settings
            // unchanged to the base Modify.
            return base.Modify( cfg );
        }
    }
}
