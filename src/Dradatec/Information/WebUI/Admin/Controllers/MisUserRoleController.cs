/*
 * A single POST endpoint that sets a user's roles through MisUserRoleService.Instance, the same
 * instance MisUserController reads current roles from.
 */
using System.Web.Mvc;
using Util;
using Dradatec.Application;
using Dradatec.Application.WebBasics;
using Dradatec.Information.Services;
using Dradatec.Information.WebUI.Common;

namespace Dradatec.Information.WebUI.Admin.Controllers {
    /// <summary>
    /// 系统信息 - 用户角色
    /// </summary>
    public class MisUserRoleController : BaseManageController {
        #region 属性

        /// <summary>
        /// 用户角色
        /// </summary>
        private MisUserRoleService UserRoleService { get; } = MisUserRoleService.Instance;

        #endregion

        #region 设置用户角色

        /// <summary>
        /// 设置用户角色
        /// </summary>
        /// <param name="id">用户标识</param>
        /// <param name="idList">角色标识列表</param>
        [LogicValidator( UserLevel = UserLevel.Admin )]
        [HttpPost]
        public JsonResult Update(int id, string idList ) {
            // The user id and the role id list string go to Set, and its boolean becomes Success.
            return Json( new AjaxResult{ Success = UserRoleService.Set( id, idList ), Message = "设置用户角色成功！" } );
        }
        #endregion
    }
}
