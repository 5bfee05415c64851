/*
 * Menu maintenance. The list shows only menus not flagged deleted. Each add, edit and delete
 * action first checks the role in the Session certificate against an action ID from configuration.
 * Deletion is a soft delete of the menu and of the items GetChildren returns.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using Dradatec.Information.Common;
using Dradatec.Information.Modules;
using Dradatec.Information.Refer;
using Dradatec.Information.Services;

namespace Dradatec.WebFrame.WebUI.Controllers
{
    /// <summary>
    /// 系统菜单
    /// </summary>
    public class MisMenuController : BaseController
    {
        private List<string> urlList;

        #region 菜单

        /// <summary>
        /// 列表
        /// </summary>
        /// <returns></returns>
        public ActionResult Index()
        {
            return View(MenuService.Instance.GetList(m => m.IsDelete == 0));
        }
        #endregion

        #region 新增

        public ActionResult Add(int id=0)
        {
            //验证权限
            int actionId = Util.Config.GetInt("ActionIdAdd");
            // A request without a certificate in Session fails with NullReferenceException when
            // roleCode is read below.
            UserCertificate userCert = (UserCertificate)Session[Constant.UserCertificate];

            // The action ID comes from the ActionIdAdd configuration key; a denied page request is
            // redirected to Home/Prompt with an error type and message.
            if (!MisActionRoleService.Instance.CanExecute(actionId, userCert.roleCode))
            {
                return RedirectToRoute(new { controller = "Home", action = "Prompt", actionType = (int)EnumPromptType.Error, message = "没有权限" });
            }

            // The form's option lists come from the ImageUrl and MisPosition configuration keys.
            ViewData["ImageUrl"] = CoreService.Instance.GetListByKey("ImageUrl");
            ViewData["Position"] = CoreService.Instance.GetListByKey("MisPosition");

            return View();
        }

        /// <summary>
        /// 新增
        /// </summary>
        /// <param name="menu"></param>
        /// <returns></returns>
        /// 注意数据层采用回滚事务模式，若中途失败需要回滚
        [HttpPost]
        [ValidateInput(false)]
        public JsonResult Add(MisMenu menu)
        {
            UserCertificate userCert = (UserCertificate)Session[Constant.UserCertificate];
            // Posts report a denied check as a JSON failure rather than redirecting.
            if (!MisActionRoleService.Instance.CanExecute(Util.Config.GetInt("ActionIdAdd"), userCert.roleCode))
            {
                return Json(new { success = false, message = "没有权限" });
            }

            menu.CreateTime = DateTime.Now;
            menu.SysCreateTime = DateTime.Now;
            menu.SysUpdateTime = DateTime.Now;
            // The timestamps are set at creation, and IsDelete 0 keeps the new menu visible in
            // Index.
            menu.IsDelete = 0;

            MenuService.Instance.Add(menu);

            return Json(new { success = true, message = "操作成功" });
        }

        #endregion

        #region 修改

        public ActionResult Update(int id)
        {
            //验证权限
            int actionId = Util.Config.GetInt("ActionIdUpdate");
            UserCertificate userCert = (UserCertificate)Session[Constant.UserCertificate];

            // The same check as Add, but against the ActionIdUpdate configuration key.
            if (!MisActionRoleService.Instance.CanExecute(actionId, userCert.roleCode))
            {
                return RedirectToRoute(new { controller = "Home", action = "Prompt", actionType = (int)EnumPromptType.Error, message = "没有权限" });
            }

            MisMenu menu = MenuService.Instance.Get(id);

            ViewData["ImageUrl"] = CoreService.Instance.GetListByKey("ImageUrl");

            return View(menu);
        }

        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="menu"></param>
        /// <returns></returns>
        /// 注意数据层采用回滚事务模式，若中途失败需要回滚
        [HttpPost]
        [ValidateInput(false)]
        public JsonResult Update(MisMenu menu)
        {
            UserCertificate userCert = (UserCertificate)Session[Constant.UserCertificate];
            if (!MisActionRoleService.Instance.CanExecute(Util.Config.GetInt("ActionIdUpdate"), userCert.roleCode))
            {
                return Json(new { success = false, message = "没有权限" });
            }

            // Only the update timestamps are set; CreateTime keeps whatever value the posted model
            // carries.
            menu.UpdateTime = DateTime.Now;
            menu.SysUpdateTime = DateTime.Now;
            MenuService.Instance.Modify(menu);

            return Json(new { success = true, message = "操作成功" });
        }
        #endregion

        #region 删除
        [HttpPost]
        public JsonResult Delete(int id)
        {
            UserCertificate userCert = (UserCertificate)Session[Constant.UserCertificate];
            if (!MisActionRoleService.Instance.CanExecute(Util.Config.GetInt("ActionIdUpdate"), userCert.roleCode))
            {
                return Json(new { success = false, message = "没有权限" });
            }

            MisMenu model = MenuService.Instance.Get(id);
            // The row is kept and only flagged with IsDelete = 1, which hides it from Index.
            model.IsDelete = 1;
            //先把节点删除
            model.SysUpdateTime = DateTime.Now;
            MenuService.Instance.Modify(model);

            // Each item that GetChildren returns for id is flagged the same way, with its own
            // Modify call.
            foreach (MisMenu item in MenuService.Instance.GetChildren(id))
            {
                item.IsDelete = 1;
                item.SysUpdateTime = DateTime.Now;
                MenuService.Instance.Modify(item);
            }
            return Json(new { success = true, message = "删除成功" });
        }
        #endregion
    }
}
