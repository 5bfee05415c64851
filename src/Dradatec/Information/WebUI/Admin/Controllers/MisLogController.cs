/*
 * Lists system log entries for the admin area: Index passes the bound paging and filter input
 * straight to MisLogService.FindPageList and renders the page that comes back.
 */
using System;
using System.Web.Mvc;
using Dradatec.Information.Entitys;
using Dradatec.Information.Services;
using Dradatec.Application.WebBasics;
using Dradatec.Application;
using Util;
using FindListInput = Dradatec.Information.Services.Dtos.MisLogService.FindPageListInput;

namespace Dradatec.Information.WebUI.Admin.Controllers {
    /// <summary>
    /// 系统日志
    /// </summary>
    public class MisLogController : BaseManageController {

        /// <summary>
        /// 应用服务
        /// </summary>
        private MisLogService service = new MisLogService();

        /// <summary>
        /// 首页
        /// </summary>
        public ViewResult Index(FindListInput input) {
            // The service instance is created once per controller instance.
            return View(service.FindPageList(input));
        }        
        
    }
}
