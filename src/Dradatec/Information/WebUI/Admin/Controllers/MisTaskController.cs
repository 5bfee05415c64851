/*
 * Admin controller for scheduled tasks. Index loads every task and filters them in memory by the
 * fields of the bound view model. Adding, updating, starting, stopping and deleting go through
 * MisTaskService, and its result is returned as JSON. Open and Close both call SetStatus with an
 * id list and differ only in the target status, Running or Stopped.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Dradatec.Application;
using Dradatec.Application.WebBasics;
using Dradatec.Information.Entitys;
using Dradatec.Information.Services;
using Dradatec.Information.WebUI.Admin.ViewModels;
using Dradatec.Information.WebUI.Common;

namespace Dradatec.Information.WebUI.Admin.Controllers {
    /// <summary>
    /// 系统信息 - 定时任务
    /// </summary>
    public class MisTaskController : BaseManageController {
        #region 属性

        /// <summary>
        /// 系统信息 - 定时任务
        /// </summary>
        private MisTaskService TaskService { get; } = new MisTaskService();

        #endregion

        #region 定时任务列表

        /// <summary>
        /// 定时任务列表
        /// </summary>
        /// <param name="viewModel">视图模型</param>
        public ActionResult Index(MisTaskViewModel viewModel ) {
            // All tasks are loaded first, so the filtering below happens in memory rather than in
            // the query.
            List<MisTaskEntity> list=Dradatec.Information.SqlAop.DbContext.MisTaskRepository.FindAll();
            // Each filter applies only when its view-model field is non-null. Type, Value, Express
            // and Remark must match exactly, while Name matches by substring; for example, Name
            // "sync" keeps any task whose name contains "sync". Results are sorted by OrderID
            // descending, then by ID ascending.
            return View( new
            {
                list=list.Where(m => ((viewModel.Type == null) || m.Type == viewModel.Type) && ((viewModel.Value == null) || m.Value == viewModel.Value) && ((viewModel.Express == null) || m.Express == viewModel.Express) && ((viewModel.Name == null) || m.Name.Contains(viewModel.Name)) && ((viewModel.Remark == null) || m.Remark == viewModel.Remark)).OrderByDescending(m => m.OrderID).ThenBy(m => m.ID).ToList(),
                viewModel=viewModel,
                taskTypes=viewModel.TaskTypeNames,
                types=viewModel.TaskTypes
            } );
        }

        #endregion

        #region 创建定时任务

        /// <summary>
        /// 创建定时任务
        /// </summary>
        public ActionResult Add() {
            return View();
        }

        /// <summary>
        /// 创建定时任务
        /// </summary>
        /// <param name="model">定时任务</param>
        [LogicValidator( UserLevel = UserLevel.Admin )]
        [HttpPost]
        public JsonResult Add( MisTaskEntity model ) {
            // The service result is serialized directly as the response.
            return Json( TaskService.Add( model ) );
        }

        #endregion

        #region 编辑定时任务

        /// <summary>
        /// 编辑定时任务
        /// </summary>
        /// <param name="id">定时任务标识</param>
        public ActionResult Update( int id ) {
            // The edit view receives the task together with the type options from
            // TaskTypeSelectComponent.
            return View( new
            {
                model=Dradatec.Information.SqlAop.DbContext.MisTaskRepository.Find(id),
                types=TaskTypeSelectComponent()
            } );
        }

        /// <summary>
        /// 修改定时任务
        /// </summary>
        /// <param name="model">定时任务</param>
        [LogicValidator( UserLevel = UserLevel.Admin )]
        [HttpPost]
        public JsonResult Update( MisTaskEntity model ) {
            // As with Add, the service result becomes the JSON body unchanged.
            return Json( TaskService.Update( model ) );
        }

        #endregion

        #region 启动定时任务

        /// <summary>
        /// 启动定时任务
        /// </summary>
        /// <param name="idList">标识列表</param>
        [HttpPost]
        public JsonResult Open( string idList ) {

            // Sets Running on the tasks named in idList and returns the service result unchanged.
            return Json( TaskService.SetStatus( idList, MisTaskStatus.Running ) );
        }

        #endregion

        #region 停止定时任务

        /// <summary>
        /// 停止定时任务
        /// </summary>
        /// <param name="idList">标识列表</param>
        [HttpPost]
        public JsonResult Close( string idList ) {

            // Makes the same call as Open, with Stopped as the target status.
            return Json( TaskService.SetStatus( idList, MisTaskStatus.Stopped ) );
        }

        #endregion

        #region 删除定时任务

        /// <summary>
        /// 删除定时任务
        /// </summary>
        /// <param name="idList">标识列表</param>
        [LogicValidator( UserLevel = UserLevel.Admin )]
        [HttpPost]
        public JsonResult Delete( string idList ) {
            // idList is passed as one string, and the service decides how the ids are parsed.
            return Json( TaskService.Delete( idList ) );
        }

        #endregion
    }
}
