/*
 * Manages the admin menu tree. Page actions render views, and their Ajax twins return the same
 * view models serialized for the client. The posted Add, Update and Delete pass the current user's
 * id and the menu or its id to MisMenuService, returning the service result as JSON. One private
 * builder pre-fills a new child under a given parent, and the other loads an existing menu along
 * with its parent's name. GetMenuRights returns menus filtered by a namespace prefix or a name
 * prefix.
 */
using Dradatec.Information.WebUI.Admin.ViewModels;
using System.Web.Mvc;
using MisMenuEntity = Dradatec.Information.Modules.MisMenu;
using Util;
using Util.Common;
using Dradatec.Information.Services;
using Dradatec.Application.WebBasics;
using Dradatec.Application;
using Dradatec.Information.WebUI.Common;

namespace Dradatec.Information.WebUI.Admin.Controllers {
    /// <summary>
    /// 后台菜单
    /// </summary>
    public class MisMenuController : BaseManageController {
        /// <summary>
        /// 菜单应用服务
        /// </summary>
        private MisMenuService service = new MisMenuService();

        /// <summary>
        /// 获取所有菜单权限
        /// </summary>
        /// <param name="startWithNamespace">指定命名空间开始(权限类菜单)</param>
        /// <param name="startWithName">指定菜单名称开始(非权限类菜单)</param>
        [LogicValidator(UserLevel = UserLevel.SystemAdmin)]
        public JsonResult GetMenuRights(string startWithNamespace = null, string startWithName = null) {
            // Both prefixes default to null, and the service decides how a null or a pair of
            // filters is applied.
            var list = service.GetRightNameMenuList(startWithNamespace, startWithName);
            // ToJson turns the list into a string first, so Json sends a JSON-encoded string
            // rather than an object, and AllowGet lets a GET request receive it.
            return Json(list.ToJson(), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// 首页
        /// </summary>
        public ViewResult Index() {
            return View();
        }

        /// <summary>
        /// 菜单首页(Ajax请求)
        /// </summary>
        public JsonResult IndexAjax() {
            var list = service.GetIndexMenuList();
            return Json(list.ToJson(), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// 获取新增菜单视图模型
        /// </summary>
        /// <param name="id">上级菜单Id</param>
        private MisMenuViewModel GetAddMenuViewModel(int id) {
            var viewModel = new MisMenuViewModel();
            // Every new menu starts with Sort 1 and the given parent id, including 0 for a
            // top-level menu.
            viewModel.CurrentInfo.Sort = 1;
            viewModel.CurrentInfo.ParentID = id;
            // An id at or below IdentityConstant.Min means there is no parent, so the lookup is
            // skipped and Depth and ParentName stay at their defaults.
            if (id <= IdentityConstant.Min)
                return viewModel;
            var parent = service.GetByKey(id);
            // An id above the minimum that matches no menu throws instead of building a child
            // under a parent that does not exist.
            if (parent == null)
                throw new BusinessException(Resources.ParentNotExists);
            // The new menu copies the parent's Depth exactly as stored, not Depth plus one.
            viewModel.CurrentInfo.Depth = parent.Depth;
            viewModel.CurrentInfo.ParentName = parent.Name;
            return viewModel;
        }

        /// <summary>
        /// 添加菜单
        /// </summary>
        /// <param name="id">上级菜单Id</param>
        public ViewResult Add(int id = 0) {
            return View(GetAddMenuViewModel(id));
        }

        /// <summary>
        /// 添加菜单(Ajax请求)
        /// </summary>
        /// <param name="id">上级菜单Id</param>
        [HttpGet]
        public JsonResult AddAjax(int id = 0) {
            return Json(GetAddMenuViewModel(id).ToJson(), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// 获取菜单修改模型
        /// <param name="id">菜单Id</param>
        /// </summary>
        private MisMenuViewModel GetUpdateMenuViewModel(int id = 0) {
            var viewModel = new MisMenuViewModel();
            var menu = service.GetByKey(id);
            // An unknown id returns an empty model rather than throwing, unlike the add builder.
            if (menu == null)
                return viewModel;
            viewModel.CurrentInfo = menu;
            // When the parent is not found, the model keeps the menu's own ParentID with no
            // ParentName.
            var parent = service.GetByKey(menu.ParentID);
            if (parent == null)
                return viewModel;
            viewModel.CurrentInfo.ParentID = parent.ID;
            viewModel.CurrentInfo.ParentName = parent.Name;
            return viewModel;
        }

        /// <summary>
        /// 修改菜单
        /// </summary>
        /// <param name="id">Id</param>
        public ActionResult Update(int id) {
            return View(GetUpdateMenuViewModel(id));
        }

        /// <summary>
        /// 修改菜单(Ajax请求)
        /// </summary>
        /// <param name="id">Id</param>
        [HttpGet]
        public JsonResult UpdateAjax(int id) {
            // Unlike AddAjax, which uses ToJson, this wraps the model with service.GetResult
            // before it is serialized.
            return Json(service.GetResult(GetUpdateMenuViewModel(id)), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// 添加菜单
        /// </summary>
        /// <param name="menu">菜单</param>
        [HttpPost]
        [LogicValidator(UserLevel = UserLevel.SystemAdmin)]
        public JsonResult Add(MisMenuEntity menu) {
            // The acting user's id is read from UserContext.Identity() on each request and passed
            // as the first argument.
            return Json(service.Add(UserContext.Identity().UserId, menu));
        }

        /// <summary>
        /// 修改菜单
        /// </summary>
        /// <param name="menu">菜单</param>
        [HttpPost]
        [LogicValidator(UserLevel = UserLevel.SystemAdmin)]
        public JsonResult Update(MisMenuEntity menu) {
            return Json(service.Update(UserContext.Identity().UserId, menu));
        }

        /// <summary>
        /// 删除菜单
        /// </summary>
        /// <param name="id">菜单Id</param>
        [HttpPost]
        [LogicValidator(UserLevel = UserLevel.SystemAdmin)]
        public JsonResult Delete(int id) {
            return Json(service.Delete(UserContext.Identity().UserId, id));
        }
    }
}
