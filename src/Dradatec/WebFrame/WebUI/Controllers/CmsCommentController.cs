/*
 * Manages reader comments. Index puts the filter DTO into ViewData instead of passing a page
 * model. The Add view serves both new and edited comments. The POST actions call a new
 * SiteCommentSubmit through the inherited View overload, passing parameterless lambdas that
 * capture the bound comment; delete passes a lambda that takes the id list.
 */
using System;
using System.Web;
using System.Web.Mvc;
using Util;
using Util.Data;
using Util.Mapping;
using Dradatec.Contents;
using Dradatec.Contents.Modules;
using Dradatec.WebFrame.WebUI.Models;
using Dradatec.Information.Refer;

namespace Dradatec.WebFrame.WebUI.Controllers
{
    /// <summary>
    /// 评论控制器
    /// </summary>
    public class CmsCommentController:BaseController
    {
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
        public ActionResult Index( CmsCommentDto model ) {
            // The view has to read the filter from the "model" ViewData key, since View() is
            // called without a model.
            ViewData[ "model" ] = model;
            return View();
        }

        /// <summary>
        /// 新增评论
        /// </summary>
        /// <returns></returns>
        public ActionResult Add() {
            return View();
        }

        /// <summary>
        /// 新增评论
        /// </summary>
        /// <param name="info">评论</param>
        /// <returns></returns>
		[HttpPost]
        [ValidateInput(false)]
        public JsonResult Add( CmsComment info ) { 
            // The lambda takes no argument and closes over info, so Create works on the comment
            // bound from this request.
            return View( info, () => new SiteCommentSubmit( this ).Create( info ) );
        }

        /// <summary>
        /// 修改评论
        /// </summary>
        /// <param name="id">评论编号</param>
        /// <returns></returns>
        public ActionResult Update( long id ) {
            // Comment ids are long; editing shows the stored comment in the Add view.
            return View( "Add", new CmsCommentListQuery().Find( id ) );
        }

        /// <summary>
        /// 修改评论
        /// </summary>
        /// <param name="info">评论</param>
        /// <returns></returns>
		[HttpPost]
        [ValidateInput(false)]
        public JsonResult Update( CmsComment info ) {
            // As with Add, the captured info is what Modify receives.
            return View( info, () => new SiteCommentSubmit( this ).Modify( info ) );
        }

        /// <summary>
        /// 删除评论
        /// </summary>
        /// <param name="idList">评论编号序列</param>
        /// <returns></returns>
        [HttpPost]
        public JsonResult Delete( string idList ) {
            // The comment id list goes to DeleteIdList as the single string received.
            return View( idList, list => new SiteCommentSubmit( this ).DeleteIdList( list ) );
        }
    }
}
