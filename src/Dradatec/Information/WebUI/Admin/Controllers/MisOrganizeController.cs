/*
 * Admin MVC controller for organization records, pairing GET actions that render views with POST
 * actions that return JSON, all delegating to the MisOrganizeService instance created with the
 * controller. The add form is pre-filled with the current tenant and an example Id before the
 * browser posts the entity back. Update loads a record by key, and delete takes a list of Ids.
 */
using System.Web.Mvc;
using System.Collections.Generic;
using Util;
using Util.Common;
using Dradatec.Application;
using Dradatec.Application.WebBasics;
using Dradatec.Information.Entitys;
using Dradatec.Information.Services;
using Dradatec.Information.WebUI.Admin.ViewModels;
using Dradatec.Information.WebUI.Common;

namespace Dradatec.Information.WebUI.Admin.Controllers {
    /// <summary>
    /// 组织机构
    /// </summary>
    public class MisOrganizeController : BaseManageController {
        /// <summary>
        /// 组织机构应用服务
        /// </summary>
        private MisOrganizeService service = new MisOrganizeService();

        /// <summary>
        /// 首页
        /// </summary>
        public ViewResult Index(MisOrganizeViewModel viewModel) {
            return View(viewModel);
        }

        /// <summary>
        /// 根据租户Id 、方案Id 获取组织机构树结构 
        /// </summary>
        /// <param name="exampleId">方案Id</param>
        /// <param name="tenantId">租户Id</param>
        [HttpGet]
        public JsonResult GetOrganizeList(long exampleId, int tenantId) {
            // The service takes tenantId first, the reverse of this action's parameter order;
            // AllowGet is needed because MVC's Json result refuses GET requests by default.
            return Json(service.GetTreeList(tenantId,exampleId).ToJson(), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// 添加组织机构
        /// </summary>
        [HttpGet]
        public ViewResult Add(){
            var organize = new MisOrganizeEntity();
            var tenantId = UserContext.Identity().TenantId;
            var exampleId = service .GetExampleIdByTenantId (tenantId );
            // When the lookup returns 0, the form defaults to example 1, so the new record starts
            // with a non-zero ExampleId.
            if (exampleId == 0) exampleId = 1; 
            // Combination comes from UserContext.TenantId(), a separate call from the
            // Identity().TenantId used for the lookup above.
            organize.Combination = UserContext.TenantId();
            organize.ExampleId=exampleId;
            return View( organize );
        }

        /// <summary>
        /// 添加组织机构
        /// </summary>
        /// <param name="organize">组织机构</param>
        [HttpPost]
        public JsonResult Add(MisOrganizeEntity organize) {
            return Json (service .Add ( organize));
        }

        /// <summary>
        /// 修改组织机构
        /// </summary>
        /// <param name="id">菜单Id</param>
        public ViewResult Update(int id) {
            // This overload has no verb attribute, so on POST MVC picks the [HttpPost] overload,
            // which takes precedence.
            return View(service.GetByKey (id));
        }

        /// <summary>
        /// 修改组织机构
        /// </summary>
        /// <param name="organize">组织机构</param>
        [HttpPost]
        public JsonResult Update(MisOrganizeEntity organize) {
            return Json (service .Update (organize ));
        }

        /// <summary>
        /// 删除组织机构
        /// </summary>
        /// <param name="idList">组织机构Id列表</param>
        [HttpPost]
        public JsonResult Delete(List<int> idList) {
            // AllowGet changes nothing here because [HttpPost] already limits the action to POST.
            return Json(service.DeleteOrganize( idList), JsonRequestBehavior.AllowGet);
        }
    }
}
