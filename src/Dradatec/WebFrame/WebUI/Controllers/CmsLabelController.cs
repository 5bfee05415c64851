/*
 * Manages labels, with a paged search limited to one Scope, plus creation, editing and deletion.
 * The list and edit actions run queries on a fresh CmsLabel, while the POST actions persist the
 * object bound from the form. Each POST action returns its result as JSON.
 */
using System;
using System.Web.Mvc;
using Dradatec.Contents.Modules;
using Dradatec.Information.Refer;
using Dradatec.WebFrame.WebUI.Models;

namespace Dradatec.WebFrame.WebUI.Controllers
{
    /// <summary>
    /// 标签控制器
    /// </summary>
    public class CmsLabelController : BaseController
    {
        #region 方法
        /// <summary>
        /// 获取权限项目名称
        /// </summary>
        protected override String GetAuthProjectName()
        {
            // Supplies the current session's project name to the base controller's
            // GetAuthProjectName hook.
            return CurrentSession.Project.ProjectName;
        }

        /// <summary>
        /// 首页
        /// </summary>
        /// <param name="model">模型</param>
        /// <returns>动作结果</returns>
        public ActionResult Index(CmsLabelDto model)
        {
            // The Scope match always applies. The key is matched against Remark or Name, and Set
            // is given IsLike and whether a key was entered.
            model.CmsLabelList = new CmsLabel().Set(model.IsLike, !model.Key.IsEmpty(), s => s.Scope == model.Scope && (s.Remark.Contains(model.Key) || s.Name.Contains(model.Key))).FindPaging(model.SortName, model.SortType, model.PageSize, model.CurrPage);
            return View(model);
        }

        /// <summary>
        /// 添加标签
        /// </summary>
        public ActionResult Add()
        {
            return View();
        }

        /// <summary>
        /// 添加标签
        /// </summary>
        /// <param name="info">标签对象</param>
        [HttpPost]
        [ValidateInput(false)]
        public JsonResult Add(CmsLabel info)
        {
            // ValidateInput(false) lets the label's posted fields contain markup without ASP.NET
            // rejecting the request.
            return info.Insert().ToJsonResult();
        }

        /// <summary>
        /// 编辑标签
        /// </summary>
        public ActionResult Update(Int32 id)
        {
            var model = new CmsLabel().Find(id);
            // A missing label is checked through IsNull with this message.
            model.IsNull("指定标识的标签不存在！");
            return View(model);
        }

        /// <summary>
        /// 编辑标签
        /// </summary>
        /// <param name="info">标签对象</param>
        [HttpPost]
        [ValidateInput(false)]
        public JsonResult Update(CmsLabel info)
        {
            // Like Add, this skips request validation and saves the bound object as is.
            return info.Update().ToJsonResult();
        }

        /// <summary>
        /// 删除标签
        /// </summary>
        /// <param name="idList">标识列表</param>
        /// <returns>json结果</returns>
        [HttpPost]
        public JsonResult Delete(String idList)
        {
            // The idList string goes to Delete unparsed, so several labels can be removed in one
            // call.
            return new CmsLabel().Delete(idList).ToJsonResult();
        }
        #endregion
    }
}
