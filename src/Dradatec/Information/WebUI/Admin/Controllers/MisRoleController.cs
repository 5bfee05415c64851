/*
 * Admin controller for roles, covering listing, editing, deleting, granting function and data
 * rights, and maintaining role extensions. The Rights pair is the core. The GET gathers all
 * tenants, projects and environments into ViewBag and puts the role's current grants into
 * MisRoleViewModel. The POST replaces a role's grants by deleting its MisRoleRights and
 * MisDataRights rows and inserting new ones from the posted model. Data rights are stored as the
 * cross product of the chosen tenant, project and environment IDs, and the GET reduces them back
 * to three distinct ID lists.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using MisRoleEntity = Dradatec.Information.Modules.MisRole;
using MisRoleRightsEntity = Dradatec.Information.Modules.MisRoleRights;
using MisDataRightsEntity = Dradatec.Information.Modules.MisDataRights;
using Util;
using Dradatec.Application;
using Dradatec.Application.WebBasics;
using Dradatec.Information.Services;
using Dradatec.Information.WebUI.Admin.ViewModels;
using Dradatec.Information.WebUI.Common;

namespace Dradatec.Information.WebUI.Admin.Controllers
{
	/// <summary>
	///     系统信息 - 角色
	/// </summary>
	public class MisRoleController : BaseManageController
	{
		#region 属性

		/// <summary>
		///     系统信息 - 角色
		/// </summary>
		private MisRoleService RoleService { get; } = new MisRoleService();

		#endregion

		#region 角色列表

		/// <summary>
		///     角色列表
		/// </summary>
		public ActionResult Index(string Name)
		{
			// The Name query value is passed to GetList as the filter.
			return View(RoleService.GetList(Name));
		}

		#endregion

		#region 创建角色

		/// <summary>
		///     创建角色
		/// </summary>
		public ActionResult Add()
		{
			return View();
		}

		/// <summary>
		///     创建角色
		/// </summary>
		/// <param name="role">角色</param>
		[HttpPost]
		[LogicValidator(UserLevel = UserLevel.Admin)]
		public JsonResult Add(MisRoleEntity role)
		{
			// The service result is serialized directly as the response.
			return Json(RoleService.Add(role));
		}

		#endregion

		#region 编辑角色

		/// <summary>
		///     编辑角色
		/// </summary>
		/// <param name="id">角色标识</param>
		public ActionResult Update(int id)
		{
			// The view receives an anonymous object holding the role and the role type options
			// built by RoleTypeSelectComponent.
			return View( new
			{
				role=Dradatec.Information.SqlAop.DbContext.MisRoleRepository.Find(id),
				roleTypes=RoleTypeSelectComponent()
			} );
		}

		/// <summary>
		///     编辑角色
		/// </summary>
		/// <param name="role">角色</param>
		[LogicValidator( UserLevel = UserLevel.Admin )]
		[HttpPost]
		public JsonResult Update( MisRoleEntity role ) {
			// The service result for the update is returned as JSON without change.
			return Json( RoleService.Update( role ) );
		}

		#endregion

		#region 删除角色

		/// <summary>
		/// 删除角色
		/// </summary>
		/// <param name="idList">标识列表</param>
		[LogicValidator( UserLevel = UserLevel.Admin )]
		[HttpPost]
		public JsonResult Delete( string idList ) {
			// idList is a single string handed to the service, which decides how it is split;
			// Success is the boolean that Delete returns.
			return Json( new AjaxResult { Success = RoleService.Delete( idList ), Message = "删除角色成功！" }, JsonRequestBehavior.AllowGet );
		}

		#endregion

		#region 角色授权

		/// <summary>
		/// 角色授权
		/// </summary>
		/// <param name="roleId">角色标识</param>
		public ActionResult Rights( int roleId ) {
			// 数据权限在已有的租户、项目、环境中勾选,已授予的勾上
			var dataRights = Dradatec.Information.SqlAop.DbContext.MisDataRightsRepository.FindList( m => m.RoleID == roleId );
			// The view receives every tenant, project and environment so it can render the full
			// set of check boxes.
			ViewBag.Tenants = Dradatec.Information.SqlAop.DbContext.MisTenantRepository.FindAll();
			ViewBag.Projects = ProjectService.Instance.GetList( m => true );
			ViewBag.Examples = Dradatec.Information.SqlAop.DbContext.MisProjectExampleRepository.FindAll();
			// Distinct lists rebuild the three selections from the stored cross product. For
			// example, rows (1,10,100) and (1,11,100) yield TenantID [1], ProjectID [10,11] and
			// ExampleID [100]. RoleRightsSet is a HashSet so the view can test each right in
			// MisRightsList by id. Only the rights of CurrentProject are listed.
			return View( new MisRoleViewModel {
				TenantID = dataRights.Select( m => m.TenantID ).Distinct().ToList(),
				ProjectID = dataRights.Select( m => m.ProjectID ).Distinct().ToList(),
				ExampleID = dataRights.Select( m => m.ExampleID ).Distinct().ToList(),
				ID = roleId,
				CurrentInfo = RoleService.Get( roleId ),
				MisRightsList = Dradatec.Information.SqlAop.DbContext.MisRightsRepository.FindList( m => m.ProjectID == CurrentProject ),
				RoleRightsSet = new System.Collections.Generic.HashSet<long>( Dradatec.Information.SqlAop.DbContext.MisRoleRightsRepository.FindList( m => m.RoleID == roleId ).Select( m => m.RightsID ) )
			} );
		}

		/// <summary>
		/// 角色授权
		/// </summary>
		/// <param name="info">角色视图模型</param>
		[LogicValidator( UserLevel = UserLevel.Admin )]
		[HttpPost]
		public JsonResult Rights( MisRoleViewModel info )
        {
            // Existing grants are deleted first so that the posted selection fully replaces them,
            // not merges with them.
            Dradatec.Information.SqlAop.DbContext.MisRoleRightsRepository.Delete(m => m.RoleID == info.ID );
            Dradatec.Information.SqlAop.DbContext.MisDataRightsRepository.Delete( m => m.RoleID == info.ID );
			// One MisRoleRights row is written per selected right, so an empty list leaves the
			// role with no function rights.
			foreach ( var rightsId in info.RightsID ) {
                Dradatec.Information.SqlAop.DbContext.MisRoleRightsRepository.Insert(new MisRoleRightsEntity {
					RoleID = info.ID,
					RightsID = rightsId
				} );
			}
			// Every combination is inserted; for example, 2 tenants, 3 projects and 1 environment
			// write 6 rows. If any of the three lists is empty, nothing is written and the role
			// ends up with no data rights. Because the GET reduces rows back to distinct lists,
			// only such full combinations survive a save and reload unchanged.
			foreach ( var tenantId in info.TenantID ) {
				foreach ( var projectId in info.ProjectID ) {
					foreach ( var exampleId in info.ExampleID ) {
                        Dradatec.Information.SqlAop.DbContext.MisDataRightsRepository.Insert(new MisDataRightsEntity {
							RoleID = info.ID,
							TenantID = tenantId,
							ProjectID = projectId,
							ExampleID = exampleId
						} );
					}
				}
			}
			return Json( new AjaxResult { Success = true, Message = "角色授权成功！" } );
		}

		#endregion

		#region 角色扩展

		/// <summary>
		/// 角色扩展
		/// </summary>
		/// <param name="id">角色标识</param>
		public ActionResult Extend( int id ) {
			// Extensions are read through commandBuilder, filtered by role id, instead of through
			// a repository.
			return View( new MisRoleExtendViewModel { RoleID = id, MisRoleExtendList = commandBuilder.Select<Dradatec.Information.Modules.MisRoleExtend>().Where( m => m.RoleID == id ).ToList() } );
		}

		/// <summary>
		/// 角色扩展
		/// </summary>
		/// <param name="json">角色信息</param>
		[LogicValidator( UserLevel = UserLevel.Admin )]
		[HttpPost]
		public JsonResult Extend( string json ) {
			// The posted JSON must deserialize to MisRoleExtendViewModel. Its RoleID and
			// MisRoleExtendList are then handed together to UpdateExtend.
			var role = json.Deserialize<MisRoleExtendViewModel>();
			RoleService.UpdateExtend( role.RoleID, role.MisRoleExtendList );
			return Json( new AjaxResult { Success = true, Message = "角色扩展成功！" } );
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
		[LogicValidator( UserLevel = UserLevel.Admin )]
		[HttpPost]
		public JsonResult SelfConfig( string json ) {
			return Json( new AjaxResult() );
		}
		#endregion
	}
}
