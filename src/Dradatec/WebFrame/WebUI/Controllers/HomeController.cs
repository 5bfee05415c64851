/*
 * Back-office home controller. Main builds the dashboard from the signed-in user, a
 * rights-filtered menu tree and system counters. Other actions return the online count as JSON,
 * list or remove cache keys, and handle the password-reset link.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Dradatec.Information.Common;
using Dradatec.Information.Refer;
using Dradatec.Information.Modules;
using Dradatec.Information.Services;
using Dradatec.WebFrame.WebUI.Models;
using Newtonsoft.Json;

namespace Dradatec.WebFrame.WebUI.Controllers
{
    public partial class HomeController : MainController
    {
        #region 主页

        [HttpGet]
        public ActionResult Main()
        {
            HomeDto model = new HomeDto();
            UserCertificate userCert = AuthenticateConfig.AuthenticateUser();
            // An anonymous request gets a null CurrentUser, which later steps treat as having no
            // rights and not being a super manager.
            model.CurrentUser = userCert == null ? null : CacheHelper.GetUser(userCert.UserID);
            model.MisMenuShortcutList = MenuShortcutService.Instance.GetList(m => true);

            // 当前项目的菜单树,隐藏当前用户无权限的菜单及指向它们的快捷方式
            bool isSuperManager = model.CurrentUser != null && CacheHelper.GetRightsPages(model.CurrentUser.ID).IsSuperManager;
            List<MisRights> rightsList = model.CurrentUser == null ? new List<MisRights>() : new MisRights().GetRightsByUserID(model.CurrentUser.ID, isSuperManager);
            // All menus are hung under a temporary root, so HideNoRightsEntitys can prune the
            // whole tree and the shortcuts from one node; the root's remaining children become
            // MisMenuList.
            MisMenu root = new MisMenu() { ChildList = new MisMenu().GetEntitysAll(true) };
            bool hasChild = false;
            root.HideNoRightsEntitys(root, rightsList, model.MisMenuShortcutList, isSuperManager, ref hasChild);
            model.MisMenuList = root.ChildList;

            model.OnlineCount = UserManager.GetOnlineCount();
            model.UserCount = UserService.Instance.GetList(m => true).Count;
            model.MisProjectList = ProjectService.Instance.GetList(m => true);
            model.ProjectCount = model.MisProjectList.Count;
            model.CacheCount = CacheHelper.GetCount();
            model.SysInfo = new SysInformation(HttpContext);
            return View(model);
        }
        #endregion

        #region 其他

        /// <summary>
        /// 获取在线人数
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        public JsonResult OnlineCount()
        {
            int count = UserManager.GetOnlineCount();
            // AllowGet is needed because MVC refuses JSON results for GET requests by default.
            return Json(new { success = true, count = count }, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region 缓存管理
        /// <summary>
        /// 查看Cache
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        public ActionResult Cache()
        {
            StringCache<StringCacheDynamic> cacheManage = ContextContainer.Container.Resolve<StringCache<StringCacheDynamic>>();
            var cList = cacheManage.Cache().Keys;

            List<StringCacheDynamic> keyList = new List<StringCacheDynamic>();

            foreach (string item in cList)
            {
                StringCacheDynamic val = new StringCacheDynamic() { key = item };
                // Only keys containing SMSCode_ get a remaining lifetime; other entries show only
                // the key.
                if (item.Contains("SMSCode_"))
                {
                    val.LeftTime = cacheManage.LeftTime(item);
                }
                keyList.Add(val);
            }

            ViewData["Cache"] = keyList;
            return View();
        }

        [HttpPost]
        public JsonResult Cache(string key)
        {
            StringCache<StringCacheDynamic> cacheManage = ContextContainer.Container.Resolve<StringCache<StringCacheDynamic>>();
            // Deletes a single cache entry by its key; the reply reports success once Remove
            // returns.
            cacheManage.Remove(key);
            return Json(new { success = true, message = "操作成功" });
        }
        #endregion

        #region 重置密码

        /// <summary>
        /// 重置密码
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        [AllowAnonymous]
        public ContentResult ResetPassword(string key)
        {
            string keyDe = HttpUtility.UrlDecode(key);
            keyDe = InterfaceTool.DecodeTreeStrinMd5(keyDe);

            // The decoded key must read account;email;send time; fewer than three parts throws on
            // the index access.
            string[] keyArray = keyDe.Split(';');

            string account = keyArray[0];
            string email = keyArray[1];
            DateTime sendTime = Convert.ToDateTime(keyArray[2]);

            DateTime now = DateTime.Now;
            int activeTime = 2; //有效小时数
            // Links expire two hours after sending. A link sent at 10:00 and opened at 12:01 gives
            // now minus 2 hours = 10:01, which is later than 10:00, so it is rejected.
            if (now.AddHours(-activeTime) > sendTime)
            {
                return Content("链接已经失效！");
            }

            int pos = email.IndexOf("@");
            string sendMail = email.Substring(0, pos + 1) + ".+";

            MisUser user = UserService.Instance.GetModelByAccount(account);
            if (user == null)
            {
                return Content("用户错误重新强求!");
            }
            if (!System.Text.RegularExpressions.Regex.IsMatch(user.Email, sendMail))
            {
                return Content("用户邮箱错误!");
            }

            // Resets the error counter and UpdateTime; the password itself is not changed here.
            user.UpdateTime = DateTime.Now;
            user.PwdErrorCount = 0;
            UserService.Instance.Modify(user);

            email = user.Email;
            pos = email.IndexOf("@");
            // The masked address keeps the text from the character before @ onwards; the first pos
            // - 1 characters are replaced by PlusString's result.
            string replEmail = email.Remove(pos - 1);
            replEmail = replEmail.PlusString("*", pos - 1);
            replEmail += email.Substring(pos - 1, email.Length - (pos - 1));

            return Content("密码已经重置，请联系相关系统管理员，然后打开您邮箱（" + replEmail + "）查收一封确认邮件，我们将生成新的密码并发送至您邮箱中！");
        }

        #endregion
    }
}
