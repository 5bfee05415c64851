/*
 * Manages project records and the current project's settings. Index, Add, Update and Delete call
 * MisProjectService without a user id, returning views or the service result as JSON. The
 * SelfConfig pair shows the project flagged IsCurrent and saves posted settings. Those settings
 * arrive as a raw JSON string and are deserialized into MisSettingEntity before SaveConfig.
 */
using System;
using System.Web.Mvc;
using MisProjectEntity = Dradatec.Information.Modules.MisProject;
using MisSettingEntity = Dradatec.Information.Entitys.MisSettingEntity;
using System.Linq;
using Util;
using Util.Common;
using Dradatec.Application;
using Dradatec.Information.Services;
using Dradatec.Application.WebBasics;
using Dradatec.Information.WebUI.Common;

namespace Dradatec.Information.WebUI.Admin.Controllers {
    /// <summary>
    /// 项目管理
    /// </summary>
    public class MisProjectController : BaseManageController {
        /// <summary>
        /// 项目管理应用服务
        /// </summary>
        private MisProjectService service = new MisProjectService();

        /// <summary>
        /// 首页
        /// </summary>
        public ActionResult Index() {
            // Loads every project, with no paging or filter.
            var list = service.GetAll();
            return View(list);
        }

        /// <summary>
        /// 添加
        /// </summary>
        public ActionResult Add(){
            return View();
        }

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="project">实体</param>
        [HttpPost]
        [LogicValidator(UserLevel=UserLevel.SystemAdmin)]
        public JsonResult Add(MisProjectEntity project){
            return Json(service.Add(project));
        }

        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="id">Id</param>
        public ActionResult Update(int id) {
            // The project is found by a predicate on ID rather than by key, and what a missing id
            // yields depends on First in the service.
            var model = service.First(m => m.ID == id);
            return View(model);
        }

        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="project">实体</param>
        [LogicValidator(UserLevel=UserLevel.SystemAdmin)]
        [HttpPost]
        public JsonResult Update(MisProjectEntity project) {
            return Json(service.Update(project));
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="id">Id</param>
        [LogicValidator(UserLevel = UserLevel.SystemAdmin)]
        [HttpPost]
        public JsonResult Delete(int id){
            // As with the other posted actions, only POST reaches this, so AllowGet has no effect
            // on access.
            return Json(service.Delete(id), JsonRequestBehavior.AllowGet);
        }

        #region 系统项目配置

        /// <summary>
        /// 配置参数
        /// </summary>
        /// <returns>视图结果</returns>
        public ActionResult SelfConfig() {
            // Takes the first project whose IsCurrent is true; if several are flagged, which one
            // is chosen depends on the order the service gives.
            var model = service.First(m => m.IsCurrent == true);
            return View(model);
        }

        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="json">配置信息</param>
        /// <returns>JSON</returns>
        [HttpPost]
        [LogicValidator(UserLevel=UserLevel.SystemAdmin)]
        public JsonResult SelfConfig(string json) {
            // The settings come in as a JSON string instead of a bound model, so its field names
            // must match MisSettingEntity's properties to be filled.
            var config = json.Deserialize<MisSettingEntity>();
            // Unlike the menu controllers, no user id is passed with the save.
            var result = service.SaveConfig(config);
            return Json(result);
        }
        #endregion
    }
}
