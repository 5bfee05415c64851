/*
 * Serves the admin pages and JSON endpoints for content fields: a paged keyword search, a
 * per-channel field list with linking, and create, edit and delete. Each action either builds a
 * fresh CmsContentField to run a query or takes one bound from the request, and the POST actions
 * return the outcome through ToJsonResult. Channel does two jobs by HTTP verb. GET lists a
 * channel's fields, and POST sends a chosen set of field IDs to RelevanceFieldList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Dradatec.Contents;
using Dradatec.Contents.Modules;
using Dradatec.Information.Refer;
using Dradatec.WebFrame.WebUI.Models;

namespace Dradatec.WebFrame.WebUI.Controllers
{
    /// <summary>
    /// 内容字段控制器
    /// </summary>
    public class CmsContentFieldController : BaseController
    {
        #region 方法
        /// <summary>
        /// 获取权限项目名称
        /// </summary>
        protected override String GetAuthProjectName()
        {
            // Supplies the current session's project name as this controller's answer to the base
            // controller's GetAuthProjectName hook.
            return CurrentSession.Project.ProjectName;
        }

        /// <summary>
        /// 首页
        /// </summary>
        /// <param name="model">模型</param>
        /// <returns>动作结果</returns>
        public ActionResult Index(CmsContentFieldDto model)
        {
            // Set receives the IsLike flag, whether a key was entered, and a predicate matching
            // the key in either Description or Name. The paging and sort values from the same
            // model are then passed to FindPaging.
            model.CmsContentFieldList = new CmsContentField().Set(model.IsLike, !model.Key.IsEmpty(), s => s.Description.Contains(model.Key) || s.Name.Contains(model.Key)).FindPaging(model.SortName, model.SortType, model.PageSize, model.CurrPage);
            return View(model);
        }

        /// <summary>
        /// 内容字段
        /// </summary>
        [HttpGet]
        public ActionResult Channel(Int32 channelID)
        {
            // Only fields of this channel with Status equal to 1 are listed.
            List<CmsContentField> list = new CmsContentField().Set(s => s.ChannelID == channelID && s.Status == 1).FindList();
            // A normal browser request gets the view, with the channel ID kept in ViewBag for the
            // page. An Ajax request falls through to the JSON below.
            if (Request.IsAjaxRequest() == false)
            {
                ViewBag.ChannelID = channelID;
                return View(list);
            }
            // Each field is reduced to an id/text pair, with the Description used as the text.
            var json = list.Select(s => new { id = s.ID, text = s.Description });
            return Content(json.ToJson());
        }

        /// <summary>
        /// 锁定或者解锁字段
        /// </summary>
        /// <param name="idList">编号列表</param>
        /// <returns>json结果</returns>
        [HttpPost]
        public JsonResult Channel(Int32 channelID, String idList)
        {
            CmsChannel channel = new CmsChannel().Find(channelID);
            // A null idList becomes an empty list, and empty entries are dropped, so "3,,7" gives
            // [3, 7]. Any entry that is not a whole number makes int.Parse throw a
            // FormatException.
            List<int> idFieldList = (idList ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList();
            return new CmsContentField().RelevanceFieldList(channelID, idFieldList).ToJsonResult();
        }

        /// <summary>
        /// 添加内容字段
        /// </summary>
        public ActionResult Add()
        {
            return View();
        }

        /// <summary>
        /// 添加内容字段
        /// </summary>
        /// <param name="info">内容字段对象</param>
        [HttpPost]
        public JsonResult Add(CmsContentField info)
        {
            // The whole object bound from the posted form is inserted as is.
            return info.Insert().ToJsonResult();
        }

        /// <summary>
        /// 编辑内容字段
        /// </summary>
        public ActionResult Update(Int32 id)
        {
            var model = new CmsContentField().Find(id);
            model.IsNull("指定标识的内容字段不存在！");
            return View(model);
        }

        /// <summary>
        /// 编辑内容字段
        /// </summary>
        /// <param name="info">内容字段对象</param>
        [HttpPost]
        public JsonResult Update(CmsContentField info)
        {
            return info.Update().ToJsonResult();
        }

        /// <summary>
        /// 删除内容字段
        /// </summary>
        /// <param name="idList">标识列表</param>
        /// <returns>json结果</returns>
        [HttpPost]
        public JsonResult Delete(String idList)
        {
            // The raw idList string is passed to Delete unparsed, unlike Channel's POST, which
            // splits it first.
            return new CmsContentField().Delete(idList).ToJsonResult();
        }
        #endregion
    }
}
