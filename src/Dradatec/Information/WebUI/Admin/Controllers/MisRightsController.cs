/*
 * Admin endpoints for rights and for the pages that belong to them. The list view reads rights
 * straight from the repository, filtered by menu. Adding, updating and deleting, for both rights
 * and pages, are delegated to MisRightsService. Each of these write actions requires POST and the
 * Admin level in LogicValidator. Apart from Delete, each write serializes the service's return
 * value as its JSON body.
 */
using System;
using System.Web.Mvc;
using MisRightsEntity = Dradatec.Information.Modules.MisRights;
using MisRightsPageEntity = Dradatec.Information.Modules.MisRightsPage;
using Dradatec.Application;
using Dradatec.Application.WebBasics;
using Dradatec.Information.Services;
using Dradatec.Information.WebUI.Common;

namespace Dradatec.Information.WebUI.Admin.Controllers {
    /// <summary>
    /// 后台功能
    /// </summary>
    public class MisRightsController : BaseManageController {
        #region 属性

        /// <summary>
        /// 后台功能
        /// </summary>
        private MisRightsService RightsService { get; } = new MisRightsService();

        #endregion

        #region 功能列表

        /// <summary>
        /// 功能列表
        /// </summary>
        /// <param name="menuId">菜单标识</param>
        public ActionResult Index( int menuId ) {
            // Only rights whose MenuID equals menuId are listed, and no project filter is applied
            // here.
            return View( Dradatec.Information.SqlAop.DbContext.MisRightsRepository.FindList( m => m.MenuID == menuId ) );
        }

        #endregion

        #region 创建功能
        /// <summary>
        /// 创建功能
        /// </summary>
        /// <param name="rights">功能</param>
        [HttpPost]
        [LogicValidator( UserLevel = UserLevel.Admin )]
        public JsonResult Add( MisRightsEntity rights ) {
            // Whatever Add returns is serialized as it is, so the service decides the shape of the
            // JSON.
            return Json( RightsService.Add( rights ) );
        }

        #endregion

        #region 编辑功能

        /// <summary>
        /// 编辑功能
        /// </summary>
        /// <param name="rights">功能</param>
        [LogicValidator( UserLevel = UserLevel.Admin )]
        [HttpPost]
        public JsonResult Update( MisRightsEntity rights ) {
            // Follows the same pattern as Add: the service result becomes the JSON body.
            return Json( RightsService.Update( rights ) );
        }

        #endregion

        #region 删除功能

        /// <summary>
        /// 删除功能
        /// </summary>
        /// <param name="id">功能标识</param>
        [LogicValidator( UserLevel = UserLevel.Admin )]
        [HttpPost]
        public JsonResult Delete( long id ) {
            // The response below is built in this action rather than taken from the service.
            RightsService.Delete( id );
            return Json( new AjaxResult { Success = true, Message = "删除功能成功！" } );
        }

        #endregion

        #region 创建功能页面

        /// <summary>
        /// 创建功能页面
        /// </summary>
        /// <param name="page">功能页面</param>
        [HttpPost]
        [LogicValidator( UserLevel = UserLevel.Admin )]
        public JsonResult AddPage( MisRightsPageEntity page ) {
            // Pages use the aliased MisRightsPage type and their own service method, and the
            // result is passed through as JSON.
            return Json( RightsService.AddPage( page ) );
        }

        #endregion

        #region 编辑功能页面

        /// <summary>
        /// 编辑功能页面
        /// </summary>
        /// <param name="page">功能页面</param>
        [LogicValidator( UserLevel = UserLevel.Admin )]
        [HttpPost]
        public JsonResult UpdatePage( MisRightsPageEntity page ) {
            // The service result for the page update is returned unchanged.
            return Json( RightsService.UpdatePage( page ) );
        }

        #endregion

        #region 删除功能页面

        /// <summary>
        /// 删除功能页面
        /// </summary>
        /// <param name="pageID">页面标识</param>
        [LogicValidator( UserLevel = UserLevel.Admin )]
        [HttpPost]
        public JsonResult DeletePage( long pageID ) {
            // Pages are removed by their own pageID, separately from Delete, which takes the id of
            // a right.
            return Json( RightsService.DeletePage( pageID ) );
        }

        #endregion
    }
}
