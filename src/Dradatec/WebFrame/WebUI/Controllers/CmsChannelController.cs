/*
 * Manages channels. Every GET page first puts ChannelFacade's channel type list into ViewData, and
 * the form pages also add the module list. Add and Update share one form view, and both POST
 * actions send the bound channel to the same Submit method. Delete is POST only and takes a single
 * id, which it passes through the inherited View overload to ChannelSubmit.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using Util;
using Util.Data;
using Dradatec.Contents;
using Dradatec.Contents.Modules;
using Dradatec.Information.Refer;

namespace Dradatec.WebFrame.WebUI.Controllers
{
    /// <summary>
    /// 栏目控制器
    /// </summary>
    public class CmsChannelController:BaseController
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
        public ActionResult Index() {
            // The module list is the page model, and the channel types travel beside it in
            // ViewData.
            ViewData[ "channelTypeList" ] = ChannelFacade.GetChannelTypeList();
            return View( ChannelFacade.GetModuleList() );
        }

        /// <summary>
        /// 新增栏目页
        /// </summary>
        /// <param name="id">栏目编号</param>
        /// <returns></returns>
        public ActionResult Add( int id = 0 ) {
            ViewData[ "channelTypeList" ] = ChannelFacade.GetChannelTypeList();
            ViewData[ "moduleList" ] = ChannelFacade.GetModuleList();
            // A new channel gets its id from ChannelFacade.GetCurrentId and its parent from the
            // route id, which defaults to 0, the value Update treats as top level. The other
            // defaults are sort 99, list type, black colour, rule-id URLs, enabled and open to
            // contributions.
            return View( new CmsChannel() { 
                ID = ChannelFacade.GetCurrentId(),
                ModuleId = 0,
                ParentID = id,
                Sort = 99,
                ChannelType = ChannelType.List,
                Color = "#000000",
                UrlType = ChannelUrlType.RuleId,
                IsStatus = true,
                IsContribute = true                
            } );
        }

        /// <summary>
        /// 新增栏目
        /// </summary>
        /// <param name="channel">栏目</param>
        /// <returns></returns>
		[HttpPost]
        [ValidateInput(false)]
        public JsonResult Add( CmsChannel channel ) {
            // ValidateInput(false) lets fields carrying HTML past ASP.NET request validation; add
            // and update share Submit.
            return Submit( channel );
        }

        /// <summary>
        /// 编辑栏目
        /// </summary>
        /// <param name="id">栏目编号</param>
        /// <returns></returns>
        public ActionResult Update( int id ) {
            ViewData[ "channelTypeList" ] = ChannelFacade.GetChannelTypeList();
            ViewData[ "moduleList" ] = ChannelFacade.GetModuleList();
            var model = new CmsChannelListQuery().Find( id );

            // A ParentId of 0 marks a top-level channel and gets a fixed label; otherwise the
            // parent is loaded only to show its name.
            if ( model.ParentID == 0 )
                model.ParentName = "顶级栏目";
            else
                model.ParentName = new CmsChannelContext().FindByChannel( model.ParentID ).Name;
            // The edit page reuses the Add view with the loaded channel and its parent name filled
            // in.
            return View("Add", model );
        }

        /// <summary>
        /// 编辑栏目
        /// </summary>
        /// <param name="channel">栏目</param>
        /// <returns></returns>
		[HttpPost]
        [ValidateInput(false)]
        public JsonResult Update( CmsChannel channel ) {
            return Submit( channel );
        }

        /// <summary>
        /// 删除栏目
        /// </summary>
        /// <param name="id">栏目编号</param>
        /// <returns></returns>
        [HttpPost]
        public JsonResult Delete( int id ) {
            // Unlike the other controllers' deletes, this takes one numeric id rather than an id
            // list string.
            return View( id, ch => new ChannelSubmit().Delete( ch ) );
        }

    }
}
