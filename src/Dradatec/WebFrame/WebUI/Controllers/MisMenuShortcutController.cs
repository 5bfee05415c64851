/*
 * Serves the back-office pages for menu shortcuts: a full list, add and edit forms, and JSON
 * endpoints that save or delete. Every action except the list reads the UserCertificate from the
 * session and asks MisActionRoleService whether its role code may run an action ID taken from
 * configuration. On refusal, page requests redirect to the Home prompt page, while AJAX posts
 * answer with success false and a message. The GET forms fill ViewData with option lists looked up
 * by key through CoreService. The posts stamp timestamps before handing the entity to
 * MenuShortcutService.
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
    public class MisMenuShortcutController : BaseController
    {
        #region 列表

        /// <summary>
        /// 列表
        /// </summary>
        /// <returns></returns>
        public ActionResult Index()
        {
            // The predicate accepts every row, so the view receives all shortcuts with no project
            // or user filter.
            return View(MenuShortcutService.Instance.GetList(m => true));
        }

        #endregion

        #region 新增

        public ActionResult Add()
        {
            int projectID = Util.Config.GetInt("ProjectId");

            //验证权限
            int actionId = Util.Config.GetInt("ActionIdAdd");
            UserCertificate userCert = (UserCertificate)Session[Constant.UserCertificate];

            if (!MisActionRoleService.Instance.CanExecute(actionId, userCert.roleCode))
            {
                return RedirectToRoute(new { controller = "Home", action = "Prompt", actionType = (int)EnumPromptType.Error, message = "没有权限" });
            }

            // Option lists for the form's image and position choices are looked up by
            // configuration key; the edit form later loads only the image list.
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
        public JsonResult Add(MisMenuShortcut menu)
        {
            UserCertificate userCert = (UserCertificate)Session[Constant.UserCertificate];
            if (!MisActionRoleService.Instance.CanExecute(Util.Config.GetInt("ActionIdAdd"), userCert.roleCode))
            {
                return Json(new { success = false, message = "没有权限" });
            }

            int projectID = Util.Config.GetInt("ProjectId");

            // ProjectID comes from the ProjectId configuration setting, so any project ID posted
            // with the form is overwritten before saving.
            menu.ProjectID = projectID;
            menu.AddTime = DateTime.Now;
            menu.UpdateTime = DateTime.Now;

            MenuShortcutService.Instance.Add(menu);

            return Json(new { success = true });
        }

        #endregion

        #region 修改

        public ActionResult Update(int id)
        {
            int projectID = Util.Config.GetInt("ProjectId");

            //验证权限
            int actionId = Util.Config.GetInt("ActionIdUpdate");
            UserCertificate userCert = (UserCertificate)Session[Constant.UserCertificate];
            
            if (!MisActionRoleService.Instance.CanExecute(actionId, userCert.roleCode))
            {
                return RedirectToRoute(new { controller = "Home", action = "Prompt", actionType = (int)EnumPromptType.Error, message = "没有权限" });
            }

            MisMenuShortcut shortcut = MenuShortcutService.Instance.Get(id);

            ViewData["ImageUrl"] = CoreService.Instance.GetListByKey("ImageUrl");

            return View(shortcut);
        }

        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="menu"></param>
        /// <returns></returns>
        /// 注意数据层采用回滚事务模式，若中途失败需要回滚
        [HttpPost]
        public JsonResult Update(MisMenuShortcut menu)
        {
            UserCertificate userCert = (UserCertificate)Session[Constant.UserCertificate];
            if (!MisActionRoleService.Instance.CanExecute(Util.Config.GetInt("ActionIdUpdate"), userCert.roleCode))
            {
                return Json(new { success = false, message = "没有权限" });
            }

            // Only UpdateTime is stamped here; unlike Add, ProjectID and AddTime are left as the
            // form posted them.
            menu.UpdateTime = DateTime.Now;

            MenuShortcutService.Instance.Modify(menu);

            return Json(new { success = true });
        }

        #endregion

        #region 删除

        [HttpPost]
        public JsonResult Delete(int id)
        {
            UserCertificate userCert = (UserCertificate)Session[Constant.UserCertificate];
            // Deleting is gated by the ActionIdUpdate setting, the same action ID the edit
            // endpoints check.
            if (!MisActionRoleService.Instance.CanExecute(Util.Config.GetInt("ActionIdUpdate"), userCert.roleCode))
            {
                return Json(new { success = false, message = "没有权限" });
            }

            //先删菜单
            List<MisMenuShortcutAction> mList = MenuShortcutActionService.Instance.GetList(m => m.MenuId==id);

            // Action rows whose MenuId matches the shortcut are removed one at a time before the
            // shortcut itself, so no action is left referring to a deleted shortcut; an empty list
            // goes straight to the final delete.
            foreach(MisMenuShortcutAction item in mList)
            {
                MenuShortcutActionService.Instance.Delete(item.ID);
            }

            //最后删菜单
            MenuShortcutService.Instance.Delete(id);
            return Json(new { success = true, message = "删除成功" });
        }
        #endregion
    }
}
