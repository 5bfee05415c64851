using System;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Dradatec.Information.Entitys;
using Dradatec.Information.Services;
using Util.Domains;
using Microsoft.AspNetCore.Authorization;
using Dradatec.Application.Entitys;
using Dradatec.Application.WebBasics;
using Dradatec.Application;
using Util.Cacheings;
using Util.Application;
using Util;
using Dradatec.Information.Services.Dtos.MisLogService;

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
            return View(service.FindPageList(input));
        }        
        
    }
}
