/*
 * Admin MVC controller for the system log page, whose Index action hands the view model bound from
 * the request straight to its default view.
 */
using System;
using System.Web.Mvc;
using Dradatec.Information.Entitys;
using Dradatec.Information.Services;
using Dradatec.Application.WebBasics;
using Dradatec.Application;
using Util;
using Dradatec.Information.WebUI.Admin.ViewModels;

namespace Dradatec.Information.WebUI.Admin.Controllers {
    /// <summary>
    /// 系统日志
    /// </summary>
    public class MisMaintainController : BaseManageController {

        /// <summary>
        /// 系统日志应用服务
        /// </summary>
        private MisMaintainService service = new MisMaintainService();

        /// <summary>
        /// 首页
        /// </summary>
        public ActionResult Index(MisMaintainViewModel model) {
            // No service call happens here; the view gets only what model binding filled in.
            return View(model);
        }        
        
    }
}
