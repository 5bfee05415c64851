/*
 * Handles articles: the list, a shared add/edit form, a JSON list of a channel's custom fields and
 * deletion. Both POST actions go to one Submit method, tagged "ADD" or "UPDATE" so it knows which
 * operation to perform. Delete hands the raw id string to a ContentSubmit bound to this
 * controller, through the inherited View overload.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Util;
using Util.Data;
using Dradatec.Contents;
using Dradatec.Contents.Modules;
using Dradatec.WebFrame.WebUI.Models;
using Dradatec.Information.Refer;

namespace Dradatec.WebFrame.WebUI.Controllers
{
    /// <summary>
    /// 文章控制器
    /// </summary>
    public class CmsContentController : BaseController {
        /// <summary>
        /// 获取当前权限的项目名称
        /// </summary>
        /// <returns></returns>
        protected override string GetAuthProjectName() {
            return "Util";
        }

        /// <summary>
        /// 首页
        /// </summary>
        /// <returns></returns>
        public ActionResult Index( CmsContentDto model ) {
            return View( nameof( Index ), GetModel( model ) );
        }

        /// <summary>
        /// 新增文章
        /// </summary>
        /// <returns></returns>
        public ActionResult Add() {
            return View();
        }

        /// <summary>
        /// 获取自定义属性字段列表
        /// </summary>
        /// <param name="channelID">栏目编号</param>
        /// <returns></returns>
        public JsonResult GetFieldList( int channelID ) {
            // Loads the field definitions whose ChannelId equals the argument, orders them by Sort
            // ascending and keeps only id and name as lowercase keys. For example, fields with
            // Sort 5 and 2 come back with the Sort 2 field first.
            var list = Repository.Create<CmsContentFieldRefer>().FindList( m => m.ChannelID == channelID ).OrderBy( m => m.Sort ).Select( m => new { id = m.ID, name = m.Name } ).ToList();
            // AllowGet is needed because this is a GET action; MVC refuses to write JSON for a GET
            // request without it.
            return Json( list, JsonRequestBehavior.AllowGet );
        }

        /// <summary>
        /// 新增文章
        /// </summary>
        /// <param name="info">文章</param>
        /// <returns></returns>
		[HttpPost]
        [ValidateInput(false)]
        public JsonResult Add( CmsContent info ) {
            // The operation tag is a plain string, so it has to match exactly what Submit compares
            // against.
            return Submit( info, "ADD" ); 
        }

        /// <summary>
        /// 修改文章
        /// </summary>
        /// <param name="id">文章编号</param>
        /// <returns></returns>
        public ActionResult Update( long id ) {
            // Article ids are long, and editing reuses the Add view with the stored article.
            return View( "Add", new CmsContentListQuery().Find( id ) );
        }

        /// <summary>
        /// 修改文章
        /// </summary>
        /// <param name="info">文章</param>
        /// <returns></returns>
        [HttpPost]
        [ValidateInput(false)]
        public JsonResult Update( CmsContent info ) {
            // Same Submit path as Add, differing only in the tag.
            return Submit( info, "UPDATE" ); 
        }

        /// <summary>
        /// 删除文章
        /// </summary>
        /// <param name="idList">文章编号序列</param>
        /// <returns></returns>
        [HttpPost]
        public JsonResult Delete( string idList ) {
            return View( idList, list => new ContentSubmit( this ).Delete( list ) );
        }
    }
}
