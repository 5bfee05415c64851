/*
 * Handles back-office users: a list filtered by user name, add and edit forms, per-property edit
 * pages, bulk delete and a self-service password change, all going through UserService. Permission
 * comes from MisActionRoleService, which checks the session certificate's role code against action
 * IDs in configuration. A user without the update right may still edit their own record, and on
 * such a post their stored UserType is kept. The add and edit posts stamp UpdateTime and set
 * SafeLevel to 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Dradatec.Information.Common;
using Dradatec.Information.Modules;
using Dradatec.Information.Refer;
using Dradatec.Information.Services;
using Dradatec.WebFrame.WebUI.Models;

namespace Dradatec.WebFrame.WebUI.Controllers
{
    public class MisUserController : BaseController
    {
        #region 列表

        /// <summary>
        /// 列表
        /// </summary>
        /// <param name="userInfo"></param>
        /// <returns></returns>
        public ActionResult Index(MisUserDto userInfo)
        {
            // The posted DTO carries the search name in and returns the matching users as the view
            // model.
            userInfo.MisUserList = UserService.Instance.GetList(userInfo.UserName);
            ViewData.Model = userInfo;
            return View();
        }

        #endregion

        #region 新增

        public ActionResult Add()
        {
            //验证权限
            int actionId = Util.Config.GetInt("ActionIdAdd");
            UserCertificate userCert = (UserCertificate)Session[Constant.UserCertificate];

            if (!MisActionRoleService.Instance.CanExecute(actionId, userCert.roleCode))
            {
                return RedirectToRoute(new { controller = "Home", action = "Prompt", actionType = (int)EnumPromptType.Error, message = "没有权限" });
            }

            return View();
        }

        /// <summary>
        /// 新增用户
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        /// 注意数据层采用回滚事务模式，若中途失败需要回滚
        [HttpPost]
        public JsonResult Add(MisUser user)
        {
            UserCertificate userCert = (UserCertificate)Session[Constant.UserCertificate];
            if (!MisActionRoleService.Instance.CanExecute(Util.Config.GetInt("ActionIdAdd"), userCert.roleCode))
            {
                return Json(new { success = false, message = "没有权限" });
            }

            user.DatCreate = DateTime.Now;
            user.UpdateTime = DateTime.Now;
            user.SafeLevel = 1;

            UserService.Instance.Add(user);

            return Json(new { success = true});
        }

        #endregion

        #region 修改

        public ActionResult Update(int id)
        {
            //验证权限
            int actionId = Util.Config.GetInt("ActionIdUpdate");
            UserCertificate userCert = (UserCertificate)Session[Constant.UserCertificate];

            if (!MisActionRoleService.Instance.CanExecute(actionId, userCert.roleCode))
            {
                return RedirectToRoute(new { controller = "Home", action = "Prompt", actionType = (int)EnumPromptType.Error, message = "没有权限" });
            }

            MisUser user = UserService.Instance.Get(id);

            // The role dropdown lists every role from RoleService ordered by ID, using ID as the
            // value and Name as the text.
            List<MisRole> roleList = RoleService.Instance.GetRoleList().OrderBy(m => m.ID).ToList();

            ViewData["Role"] = new SelectList(roleList, "ID", "Name");

            return View(user);
        }

        /// <summary>
        /// 修改用户
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        /// 注意数据层采用回滚事务模式，若中途失败需要回滚
        [HttpPost]
        public JsonResult Update(MisUser user)
        {
            //无修改权限时只能改自己,用户类型不变
            UserCertificate userCert = (UserCertificate)Session[Constant.UserCertificate];
            if (!MisActionRoleService.Instance.CanExecute(Util.Config.GetInt("ActionIdUpdate"), userCert.roleCode))
            {
                if (userCert.UserID != user.ID)
                {
                    return Json(new { success = false, message = "没有权限" });
                }
                // The stored UserType is reloaded and replaces the posted one, so a self-edit
                // keeps the user's type.
                user.UserType = UserService.Instance.Get(user.ID).UserType;
            }

            user.UpdateTime = DateTime.Now;
            user.SafeLevel = 1;

            UserService.Instance.Modify(user);
            
            return Json(new { success = true });
        }

        public ActionResult UpdateProperty(int id,string type)
        {
            UserCertificate userCert = (UserCertificate)Session[Constant.UserCertificate];

            string route;

            // type picks the view name, and an unknown type redirects to the prompt page before
            // any permission check.
            switch (type)
            { 
                case "basic":
                    route = "UpdateBasic";
                    break;
                case "password":
                    route = "UpdatePassword";
                    break;
                case "img":
                    route = "UpdateImg";
                    break;
                case "role":
                    route = "UpdateRole";
                    break;
                default:
                    return RedirectToRoute(new { controller = "Home", action = "Prompt", actionType = (int)EnumPromptType.Error, message = "无该类别" });
            }
            // The action ID key is built from the raw type, so type "password" reads the setting
            // ActionIdpassword; without that right the user may still open their own record.
            int actionId = Util.Config.GetInt("ActionId" + type);            

            if (!MisActionRoleService.Instance.CanExecute(actionId, userCert.roleCode))
            {
                if (userCert.UserID != id)
                {
                    return RedirectToRoute(new { controller = "Home", action = "Prompt", actionType = (int)EnumPromptType.Error, message = "没有权限" });
                }
                
            }

            MisUser user = UserService.Instance.Get(id);
            // A missing user redirects to the prompt page with no message.
            if (user == null)
            {
                return RedirectToRoute(new { controller = "Home", action = "Prompt", actionType = (int)EnumPromptType.Error });
            }
            if (type == "role")
            {
                List<MisRole> roleList = RoleService.Instance.GetRoleList().OrderBy(m => m.ID).ToList();
                //找出用户拥有的权限
                List<MisUserRole> userRoleList = MisUserRoleService.Instance.GetUserRoleByUserID(id);
                // Roles the user already holds get IsLocked set to 1 on the loaded role objects,
                // and the dropdown keeps only IsLocked 0; for example, with roles 1, 2 and 3 and a
                // user holding role 2, only 1 and 3 are offered.
                foreach (MisRole item in roleList)
                {
                    foreach (MisUserRole userRole in userRoleList)
                    {
                        if (item.ID == userRole.RoleID)
                        {
                            item.IsLocked = 1;  //如果是使用过的，权限不用显示
                        }
                    }
                }

                ViewData.Model = user;
                ViewData["Role"] = new SelectList(roleList.Where(m => m.IsLocked == 0), "ID", "Name");
            }
            return View(route, user);
        }

        #endregion

        #region 删除

        [HttpPost]
        public JsonResult Delete(string idList)
        {
            UserCertificate userCert = (UserCertificate)Session[Constant.UserCertificate];
            if (!MisActionRoleService.Instance.CanExecute(Util.Config.GetInt("ActionIdUpdate"), userCert.roleCode))
            {
                return Json(new { success = false, message = "没有权限" });
            }

            // The caller's own ID, read from the session under UserCertificateID, must not be in
            // the list, so a user cannot delete their own account; the remaining IDs go to
            // UserService in one call.
            int[] idArray = Util.Parse.GetIntArrayByList(idList);

            int id = Util.Session.GetInteger(Constant.UserCertificateID);

            if (idArray.Contains(id))
            {
                return Json(new { success = false, message = "不能删除自己" });
            }
            UserService.Instance.Delete(idArray);

            return Json(new { success = true, message = "删除成功" });
        }
        #endregion

        #region 密码修改

        [HttpPost]
        public JsonResult ChangePassword(string Password, string NewPassword, string ReNewPassword)
        {
            // Input checks run before the session is read: all three fields must be non-blank, and
            // the confirmation must equal the new password.
            if (string.IsNullOrWhiteSpace(Password))
            {
                return Json(new { success = false, message = "原始密码错误" });
            }

            if (string.IsNullOrWhiteSpace(NewPassword))
            {
                return Json(new { success = false, message = "新密码错误" });
            }

            if (string.IsNullOrWhiteSpace(ReNewPassword) || ReNewPassword != NewPassword)
            {
                return Json(new { success = false, message = "新密码确认错误" });
            }

            UserCertificate userCert = (UserCertificate)Session[Constant.UserCertificate];

            // Password change has its own action ID and acts only on the session's own user, never
            // on an ID taken from the request.
            int actionId = Util.Config.GetInt("ActionIdPassword");

            if (!MisActionRoleService.Instance.CanExecute(actionId, userCert.roleCode))
            {
                return Json(new { success = false, message = "非法操作，没有权限" });
            }

            MisUser user = UserService.Instance.Get(userCert.UserID);

            // The old password is salted the same way as the stored one and compared with it, and
            // a mismatch reports the original password as wrong.
            string tmpPass = user.SaltPassword(Password);

            if (tmpPass != user.Password)
            {
                return Json(new { success = false, message = "原始密码错误" });
            }

            user.Password = NewPassword; // UserService.Modify 保存新密码时按 SaltPassword 加盐
            user.UpdateTime = DateTime.Now;

            UserService.Instance.Modify(user);

            return Json(new { success = true, message = "密码已经修改，请从新登录" });
        }

        #endregion
    }
}
