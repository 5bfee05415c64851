/*
 * Serves the member admin pages. The GET actions render the list and one shared form, and Update
 * fills that form with the member found by id. The POST and delete actions pass their bound input
 * to the inherited View overload, along with a lambda that calls a new SiteMemberSubmit bound to
 * this controller. That overload's JSON result is what the browser receives.
 */
using System;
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
    /// 会员控制器
    /// </summary>
    public class CmsMemberController:BaseController
    {
        /// <summary>
        /// 获取当前权限的项目名称
        /// </summary>
        /// <returns></returns>
        protected override string GetAuthProjectName() {
            // Project name handed to the base controller's permission lookup; every controller in
            // this set returns the same value.
            return "Util";
        }

        /// <summary>
        /// 首页
        /// </summary>
        /// <returns></returns>
        public ActionResult Index( CmsMemberDto model ) {
            // The filter DTO goes through the inherited GetModel, and the view name is given
            // explicitly so the Index view is rendered with that result as its model.
            return View( nameof( Index ), GetModel( model ) );
        }

        /// <summary>
        /// 新增会员
        /// </summary>
        /// <returns></returns>
        public ActionResult Add() {
            return View();
        }

        /// <summary>
        /// 新增会员
        /// </summary>
        /// <param name="info">会员</param>
        /// <returns></returns>
		[HttpPost]
        public JsonResult Add( CmsMember info ) {
            // A fresh SiteMemberSubmit is built per request and given this controller; the lambda
            // receives the member that the View overload passes in.
            return View( info, member => new SiteMemberSubmit( this ).CreateMember( member ) );
        }

        /// <summary>
        /// 修改会员
        /// </summary>
        /// <param name="id">会员编号</param>
        /// <returns></returns>
        public ActionResult Update( int id ) {
            // Editing reuses the Add view, so one form template serves both creating and changing
            // a member.
            return View( "Add", new CmsMemberListQuery().Find( id ) );
        }

        /// <summary>
        /// 修改会员
        /// </summary>
        /// <param name="info">会员</param>
        /// <returns></returns>
        [HttpPost]
        public JsonResult Update( CmsMember info ) {
            return View( info, member => new SiteMemberSubmit( this ).UpdateMember( member ) );
        }

        /// <summary>
        /// 删除会员
        /// </summary>
        /// <param name="idList">会员编号序列</param>
        /// <returns></returns>
        [HttpPost]
        public JsonResult Delete( string idList ) {
            // The id list is passed on exactly as received, as one string, to DeleteIdList.
            return View( idList, list => new SiteMemberSubmit( this ).DeleteIdList( list ) );
        }
    }
}
