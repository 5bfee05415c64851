/*
 * Admin controller for system users, built on MisUserService for listing, loading, adding,
 * updating and deleting. Edit posts bind to UserInput rather than to the MisUser entity that Add
 * uses. UserRoles and UserOrganizes only gather data for their views: the user, every candidate
 * role or organization, and the user's current assignments. The matching save actions are in
 * MisUserRoleController and MisUserOrganizeController.
 */
using System.Web.Mvc;
using MisUserEntity = Dradatec.Information.Modules.MisUser;
using Util;
using Dradatec.Application;
using Dradatec.Application.WebBasics;
using Dradatec.Information.Services;
using Dradatec.Information.Services.Dtos.MisUserService;
using Dradatec.Information.WebUI.Common;

namespace Dradatec.Information.WebUI.Admin.Controllers
{
	/// <summary>
	///     系统信息 - 用户
	/// </summary>
	public class MisUserController : BaseManageController
	{
		#region 属性

		/// <summary>
		///     系统信息 - 用户
		/// </summary>
		private MisUserService UserService { get; } = new MisUserService();

		#endregion

		#region 用户列表

		/// <summary>
		///     用户列表
		/// </summary>
		/// <param name="input">查询条件</param>
		public ActionResult Index(FindPageListInput input)
		{
			// FindPageListInput carries the query conditions bound from the request and is handed
			// to FindList.
			return View(UserService.FindList(input));
		}

		#endregion

		#region 创建用户

		/// <summary>
		///     创建用户
		/// </summary>
		public ActionResult Add()
		{
			return View();
		}

		/// <summary>
		///     创建用户
		/// </summary>
		/// <param name="user">系统用户</param>
		[LogicValidator(UserLevel = UserLevel.Admin)]
		[HttpPost]
		public JsonResult Add(MisUserEntity user)
		{
			// The service result for the new user is serialized as the response.
			return Json(UserService.Add(user));
		}

		#endregion

		#region 编辑用户

		/// <summary>
		///     编辑用户
		/// </summary>
		/// <param name="id">用户标识</param>
		public ActionResult Update(int id)
		{
			// The edit view is filled from UserService.Get rather than from a repository.
			return View(UserService.Get(id));
		}

		/// <summary>
		///     编辑用户
		/// </summary>
		/// <param name="user">系统用户</param>
		[LogicValidator(UserLevel = UserLevel.Admin)]
		[HttpPost]
		public JsonResult Update(UserInput user)
		{
			// Binding is limited to the properties that UserInput declares, and the service result
			// is returned as JSON.
			return Json(UserService.Update(user));
		}

		#endregion

		#region 用户角色

		/// <summary>
		///     用户角色
		/// </summary>
		/// <param name="id">用户标识</param>
		public ActionResult UserRoles(int id)
		{
			// Combines the user, the full role list from RoleService.Instance, and the user's
			// current roles from MisUserRoleService.Instance.
			return View(new { user = UserService.Get(id), roles = RoleService.Instance.GetRoleList(), userRoles = MisUserRoleService.Instance.GetUserRoleByUserID(id) });
		}

		#endregion

		#region 用户组织机构

		/// <summary>
		///     用户组织机构
		/// </summary>
		/// <param name="id">用户标识</param>
		public ActionResult UserOrganizes(int id)
		{
			// Fresh MisOrganizeService and MisUserOrganizeService instances supply all
			// organizations and the rows whose UserID matches.
			return View(new { user = UserService.Get(id), organizes = new MisOrganizeService().GetList(), userOrganizes = new MisUserOrganizeService().GetList(m => m.UserID == id) });
		}

		#endregion

		#region 删除用户

		/// <summary>
		///     删除用户
		/// </summary>
		/// <param name="idList">标识列表</param>
		[HttpPost]
		[LogicValidator(UserLevel = UserLevel.Admin)]
		public JsonResult Delete(string idList)
		{
			// Success is the boolean that Delete returns for the whole idList string.
			return Json(new AjaxResult
			{
				Success = UserService.Delete(idList),
				Message = "删除用户成功！"
			});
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
