/*
 * Serves the admin pages and AJAX endpoints for project environments: list, add, edit, delete and
 * a push action. Reads go either through MisProjectExampleService, scoped by CurrentProject, or
 * straight to the repository on DbContext. Writes go through the service, and its outcome is
 * wrapped into AjaxResult JSON. PushData selects the normal-state environments of a project and
 * keeps one per APIPublic value. It then calls the remote project service for each kept entry and
 * reports how many endpoints were reached.
 */
using System;
using System.Linq;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Web.Mvc;
using Util;
using Dradatec.Application;
using Dradatec.Information.Entitys;
using Dradatec.Application.WebBasics;
using Dradatec.Information.Services;
using Dradatec.Information.WebUI.Common;

namespace Dradatec.Information.WebUI.Admin.Controllers;

/// <summary>
/// 系统信息 - 项目环境
/// </summary>
public class MisProjectExampleController : BaseManageController {
    #region 属性

    /// <summary>
    /// 系统信息 - 项目环境
    /// </summary>
    private MisProjectExampleService ProjectExampleService { get; } = new MisProjectExampleService();

    #endregion

    #region 项目环境列表

    /// <summary>
    /// 项目环境列表
    /// </summary>
    public ActionResult Index() {
        // The list is limited to the project held in CurrentProject on the base controller.
        return View( ProjectExampleService.FindList( CurrentProject ) );
    }

    /// <summary>
    /// 判断目标是否注册
    /// </summary>
    /// <param name="target">目标</param>
    private bool IsRegister( string target ) {
        return true;
    }

    #endregion

    #region 创建项目环境

    /// <summary>
    /// 创建项目环境
    /// </summary>
    public ActionResult Add() {
        return View();
    }

    /// <summary>
    /// 创建项目环境
    /// </summary>
    /// <param name="model">项目环境</param>
    [HttpPost]
    [LogicValidator( UserLevel = UserLevel.Admin )]
    public JsonResult Add( MisProjectExampleEntity model ) {
        // Insert receives CurrentProject together with the posted model, and its IsOk and Message
        // are copied into the JSON result, so the page shows the service's own message.
        var result = ProjectExampleService.Insert( CurrentProject, model );
        return Json( new AjaxResult { Success = result.IsOk, Message = result.Message } );
    }

    #endregion

    #region 编辑项目环境

    /// <summary>
    /// 编辑项目环境
    /// </summary>
    /// <param name="id">项目环境标识</param>
    public ActionResult Update( long id ) {
        // Loads the entity directly from the repository by id, without the CurrentProject scoping
        // that Index uses.
        return View( Dradatec.Information.SqlAop.DbContext.MisProjectExampleRepository.Find( id ) );
    }

    /// <summary>
    /// 修改项目环境
    /// </summary>
    /// <param name="model">项目环境</param>
    [LogicValidator( UserLevel = UserLevel.Admin )]
    [HttpPost]
    public JsonResult Update( MisProjectExampleEntity model ) {
        // Like Add, this passes CurrentProject to the service and maps its result into AjaxResult.
        var result = ProjectExampleService.Update( CurrentProject, model );
        return Json( new AjaxResult { Success = result.IsOk, Message = result.Message } );
    }

    #endregion

    #region 删除项目环境

    /// <summary>
    /// 删除项目环境
    /// </summary>
    /// <param name="id">项目环境标识</param>
    [LogicValidator( UserLevel = UserLevel.Admin )]
    [HttpPost]
    public JsonResult Delete( long id ) {
        // Success comes from the IsOk of the service delete.
        return Json( new AjaxResult { Success = ProjectExampleService.Delete( id ).IsOk, Message = "删除项目环境成功！" }, JsonRequestBehavior.AllowGet );
    }

    #endregion

    #region 数据推送

    /// <summary>
    /// 数据推送
    /// </summary>
    /// <param name="projectId">项目标识</param>
    /// <param name="exampleId">环境标识</param>
    [LogicValidator( UserLevel = UserLevel.Admin )]
    public JsonResult PushData( int projectId, long? exampleId = null ) {
        // Collects the environments to push, with at most one per APIPublic value.
        var exampleEnumerable = new List<MisProjectExampleEntity>();
        // Matches rows of the given project that are in Normal state, ordered by OrderID. A null
        // exampleId switches off the environment filter, so every such environment is considered.
        // For example, exampleId 7 keeps only environment 7.
        Dradatec.Information.SqlAop.DbContext.MisProjectExampleRepository.FindList( m => m.ProjectID == projectId && (m.ExampleID == exampleId || exampleId == null) && m.State == ProjectState.Normal, m => m.OrderID )
        .Foreach( m => {
            // An entry whose APIPublic equals one already kept is skipped, so the earliest row in
            // the returned order wins for each endpoint.
            if ( exampleEnumerable.Any( f => f.APIPublic.Equals( m.APIPublic ) ) ) {
                return;
            }
            // Entries are added only when IsRegister accepts their APIPublic value.
            if (IsRegister(m.APIPublic)) {
                exampleEnumerable.Add(m);
            }
        });
        // When nothing is left after filtering, a failure result is returned and no remote service
        // is called.
        if ( !exampleEnumerable.Any() ) {
            return Json( new AjaxResult { Success = false, Message = "不存在可推送的数据项。" }, JsonRequestBehavior.AllowGet );
        }
        
        // Keyed by APIPublic. The kept list already holds unique APIPublic values, so each TryAdd
        // below adds one entry.
        var checkDict = new ConcurrentDictionary<string, string>();
        exampleEnumerable.ForEach( m => {
            // Each call blocks on the async SDK request through GetAwaiter().GetResult().
            // Environments are therefore contacted one after another, and an exception from any
            // call propagates out of the action.
            checkDict.TryAdd( m.APIPublic, new Dradatec.ApiSdk.ProjectService( m.APIPublic ).GetProjectEnumerableAsync( m.ProjectID ).GetAwaiter().GetResult() );
        } );
        // The reported count is the number of dictionary entries; for example, three distinct
        // endpoints give 推送条数:3.
        return Json( new AjaxResult { Success = true, Message = $"数据推送成功，推送条数:{checkDict.Count}。" }, JsonRequestBehavior.AllowGet );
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
