/*
 * Handles paged search, creation, editing and deletion of attachments through the CmsFile entity.
 * The list is always limited to one Scope and ContentID taken from the request model. Writes stamp
 * the current session user onto the record before persisting it. Results of the POST actions go
 * back as JSON.
 */
using System;
using System.Web.Mvc;
using Dradatec.Contents.Modules;
using Dradatec.Information.Refer;
using Dradatec.WebFrame.WebUI.Models;

namespace Dradatec.WebFrame.WebUI.Controllers
{
    /// <summary>
    /// 附件控制器
    /// </summary>
    public class CmsFileController : BaseController
    {
        #region 方法
        /// <summary>
        /// 首页
        /// </summary>
        /// <param name="model">模型</param>
        /// <returns>动作结果</returns>
        public ActionResult Index(CmsFileDto model)
        {
            // The predicate always requires a match on Scope and ContentID. The key is matched
            // against Title or FileName, and Set also receives IsLike and whether a key was given.
            model.CmsFileList = new CmsFile().Set(model.IsLike, !model.Key.IsEmpty(), s => s.Scope == model.Scope && s.ContentID == model.ContentID && (s.Title.Contains(model.Key) || s.FileName.Contains(model.Key))).FindPaging(model.SortName, model.SortType, model.PageSize, model.CurrPage);
            return View(model);
        }

        /// <summary>
        /// 添加附件
        /// </summary>
        public ActionResult Add()
        {
            return View();
        }

        /// <summary>
        /// 添加附件
        /// </summary>
        /// <param name="info">附件对象</param>
        [HttpPost]
        public ActionResult Add(CmsFile info)
        {
            // On creation the session user is recorded as both the adding user and the last
            // updating user.
            info.AddUserID = CurrentSession.User.ID;
            info.UpdateUserID = CurrentSession.User.ID;
            return info.Insert().ToJsonResult();
        }

        /// <summary>
        /// 编辑附件
        /// </summary>
        public ActionResult Update(Int64 id)
        {
            var model = new CmsFile().Find(id);
            // A missing record is checked through IsNull with this message.
            model.IsNull("指定标识的附件不存在！");
            return View(model);
        }

        /// <summary>
        /// 编辑附件
        /// </summary>
        /// <param name="info">附件对象</param>
        [HttpPost]
        public JsonResult Update(CmsFile info)
        {
            // Only UpdateUserID is set here; AddUserID stays whatever the posted object carries.
            info.UpdateUserID = CurrentSession.User.ID;
            return info.Update().ToJsonResult();
        }

        /// <summary>
        /// 删除附件
        /// </summary>
        /// <param name="idList">标识列表</param>
        /// <returns>json结果</returns>
        [HttpPost]
        public JsonResult Delete(String idList)
        {
            // The comma-style idList string is passed through to Delete unparsed.
            return new CmsFile().Delete(idList).ToJsonResult();
        }
        #endregion
    }
}
