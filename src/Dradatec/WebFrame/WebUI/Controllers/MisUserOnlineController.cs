/*
 * Serves the online-user list page and two JSON actions over UserOnlineService records. Delete
 * removes the selected rows unless one belongs to the signed-in user. Logout removes every record
 * with a given user GUID and returns a URL for the client to go to.
 */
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
    /// <summary>
    /// 用户在线控制器
    /// </summary>
    public class MisUserOnlineController : BaseController
    {
        #region 列表

        /// <summary>
        /// 列表
        /// </summary>
        /// <param name="userInfo"></param>
        /// <returns></returns>
        public ActionResult Index(MisUserDto userInfo)
        {
            userInfo.MisUserOnlineList = UserOnlineService.Instance.GetList(m => true);
            ViewData.Model = userInfo;
            return View();
        }

        #endregion

        #region 删除

        [HttpPost]
        public JsonResult Delete(string idList)
        {
            int[] idArray = Util.Parse.GetIntArrayByList(idList);

            int id = Util.Session.GetInteger(Constant.UserCertificateID);

            // The session user ID is checked against the UserID of each selected record. If any
            // match, nothing is deleted: a selection of ids 3 and 7, where 7 is the caller's own
            // row, is rejected as a whole.
            if (UserOnlineService.Instance.GetList(m => idArray.Contains(m.ID)).Any(m => m.UserID == id))
            {
                return Json(new { success = false, message = "不能删除自己" });
            }
            UserOnlineService.Instance.Delete(idArray);

            return Json(new { success = true, message = "删除成功" });
        }

        [HttpPost]
        public JsonResult Logout(string guidCode)
        {
            // Every record with this GUID is deleted, so the descending sort does not change the
            // outcome. An unknown GUID deletes nothing and still reports success.
            List<MisUserOnline> list = UserOnlineService.Instance.GetList(m => m.UserGuid == guidCode).OrderByDescending(m => m.ID).ToList();

            if (list.Count > 0)
            {
                int[] idArray = list.Select(m => m.ID).ToArray();
                UserOnlineService.Instance.Delete(idArray);
            }

            string url = Util.Cookie.GetString("returnUrl");

            // Without a returnUrl cookie, the client is sent to the login page.
            if (url == null)
            {
                url = "/Login/UserLogin";
            }

            return Json(new { success = true, message = "退出", url = url });
        }

        #endregion
    }
}
