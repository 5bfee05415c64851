/*
 * Admin controller for tenants. Reads go straight to MisTenantRepository on DbContext. Add, update
 * and delete are delegated to MisTenantService, and its result is returned as JSON. These write
 * actions require POST and the Admin level.
 */
using System;
using System.Web.Mvc;
using Util;
using Dradatec.Application;
using Dradatec.Application.WebBasics;
using Dradatec.Information.Entitys;
using Dradatec.Information.Services;
using Dradatec.Information.WebUI.Admin.ViewModels;
using Dradatec.Information.WebUI.Common;

namespace Dradatec.Information.WebUI.Admin.Controllers {
    /// <summary>
    /// 系统信息 - 租户
    /// </summary>
    public class MisTenantController : BaseManageController {
        #region 属性

        /// <summary>
        /// 系统信息 - 租户
        /// </summary>
        private MisTenantService TenantService { get; } = new MisTenantService();

        #endregion

        #region 租户列表

        /// <summary>
        /// 租户列表
        /// </summary>
        /// <param name="viewModel">视图模型</param>
        public ActionResult Index(MisTenantViewModel viewModel ) {
            // FindList is called with no predicate, and viewModel is passed along untouched, so
            // its fields reach the view but do not narrow the list.
            return View( new
            {
                list=Dradatec.Information.SqlAop.DbContext.MisTenantRepository.FindList(),
                viewModel=viewModel
            } );
        }

        #endregion

        #region 创建租户

        /// <summary>
        /// 创建租户
        /// </summary>
        public ActionResult Add() {
            return View();
        }

        /// <summary>
        /// 创建租户
        /// </summary>
        /// <param name="tenant">租户</param>
        [HttpPost]
        [LogicValidator( UserLevel = UserLevel.Admin )]
        public JsonResult Add( MisTenantEntity tenant ) {
            // The service result is the JSON body, so errors and messages come from
            // MisTenantService.
            return Json( TenantService.Add( tenant ) );
        }

        #endregion

        #region 编辑租户

        /// <summary>
        /// 编辑租户
        /// </summary>
        /// <param name="id">租户标识</param>
        public ActionResult Update( int id ) {
            // Looks up the tenant by id directly from the repository to fill the edit form.
            return View( Dradatec.Information.SqlAop.DbContext.MisTenantRepository.Find( id ) );
        }

        /// <summary>
        /// 修改租户
        /// </summary>
        /// <param name="tenant">租户</param>
        [HttpPost]
        [LogicValidator( UserLevel = UserLevel.Admin )]
        public JsonResult Update( MisTenantEntity tenant ) {
            // The service result for the update is returned unchanged.
            return Json( TenantService.Update( tenant ) );
        }

        #endregion

        #region 删除租户

        /// <summary>
        /// 删除租户
        /// </summary>
        /// <param name="idList">标识列表</param>
        [HttpPost]
        [LogicValidator( UserLevel = UserLevel.Admin )]
        public JsonResult Delete( string idList ) {
            // idList is one string; both its parsing and the returned result come from the
            // service.
            return Json( TenantService.Delete( idList ) );
        }

        #endregion

        #region 自定义设置

        /// <summary>
        /// 自定义设置
        /// </summary>
        public ActionResult SelfConfig() {
            return View();
        }

        /// <summary>
        /// 自定义设置
        /// </summary>
        /// <param name="json">模块信息</param>
        [HttpPost]
        public JsonResult SelfConfig( string json ) {
            return Json( new AjaxResult() );
        }
        #endregion
    }
}
