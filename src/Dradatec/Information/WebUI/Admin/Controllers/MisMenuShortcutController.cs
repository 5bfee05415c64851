/*
 * Administers menu shortcut buttons. Index lists every shortcut ordered by ID, and the GET Add and
 * Update actions render forms, with Update loading its entity by key. The posted Add, Update and
 * Delete pass the current user's id, along with the entity or its id, to MisMenuShortcutService
 * and return the service result as JSON.
 */
using Util.Common;
using System.Web.Mvc;
using MisMenuShortcutEntity = Dradatec.Information.Modules.MisMenuShortcut;
using System.Linq;
using Dradatec.Information.Services;
using Dradatec.Application.WebBasics;
using Dradatec.Application;
using Dradatec.Information.WebUI.Common;

namespace Dradatec.Information.WebUI.Admin.Controllers {
    /// <summary>
    /// 后台菜单快捷按钮
    /// </summary>
    public class MisMenuShortcutController : BaseManageController {
        /// <summary>
        /// 菜单快捷按钮应用服务
        /// </summary>
        MisMenuShortcutService service = new MisMenuShortcutService();

        /// <summary>
        /// 首页
        /// </summary>
        public ActionResult Index() {
            // The list is sorted by ascending ID, and ToList runs the query before the view gets
            // it.
            var list = service.GetList().OrderBy( m=>m.ID );
            return View(list.ToList());
        }

        /// <summary>
        /// 添加
        /// </summary>
        public ActionResult Add() {
            return View();
        }

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="menu">实体</param>
        [HttpPost]
        [LogicValidator(UserLevel=UserLevel.SystemAdmin)]
        public JsonResult Add(MisMenuShortcutEntity menu) {
            return Json(service.Add(UserContext.Identity().UserId, menu));
        }

        /// <summary>
        /// 修改菜单
        /// </summary>
        /// <param name="id">Id</param>
        public ActionResult Update(int id) {
            // Whatever GetByKey returns is passed to the view unchecked.
            return View(service.GetByKey(id));
        }

        /// <summary>
        /// 修改菜单
        /// </summary>
        /// <param name="menu">实体</param>
        [HttpPost]
        [LogicValidator(UserLevel = UserLevel.SystemAdmin)]
        public JsonResult Update( MisMenuShortcutEntity menu){
            return Json(service.Update(UserContext.Identity().UserId, menu));
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="id">Id</param>
        [HttpPost]
        [LogicValidator(UserLevel = UserLevel.SystemAdmin)]
        public JsonResult Delete(int id) {
            // The action takes POST only, so AllowGet here does not change which requests reach
            // it.
            return Json(service.Delete(UserContext.Identity().UserId, id), JsonRequestBehavior.AllowGet);
        }
    }
}
