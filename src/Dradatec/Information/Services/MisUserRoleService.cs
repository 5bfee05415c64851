/*
 * Replaces a user's role assignments. All existing user-role rows for the user are deleted, then
 * one row is created for each role ID in the given list, and a success result is returned.
 */
using System.Collections.Generic;
using Util;
using Util.Common;
using Dradatec.Application;
using Dradatec.Information.DataAccess;
using Dradatec.Information.Entitys;


namespace Dradatec.Information.Services
{
    /// <summary>
    /// 用户角色服务
    /// </summary>
    public partial class MisUserRoleService : ApplicationService
    {
        private MisDataAccessStorage dbContext;

        /// <summary>
        /// 初始化用户角色服务
        /// </summary>
        public MisUserRoleService()
        {
            dbContext = new MisDataAccessStorage();
        }

        /// <summary>
        /// 关联角色
        /// </summary>
        /// <param name="userID">用户</param>
        /// <param name="idRoleList">角色列表</param>
        public BaseResult RelevanceRoleList(int userID, List<int> idRoleList)
        {
            using (var db = dbContext.CreateMisUserRole())
            {
                // Deleting first makes the call a full replacement, so an empty idRoleList leaves
                // the user with no role rows. Each entry in the list is passed to Create,
                // duplicates included.
                db.Delete(p => p.UserID == userID);
                foreach (int roleid in idRoleList)
                {
                    var userRole = new MisUserRoleEntity { UserID = userID, RoleID = roleid };
                    db.Create(userRole);
                }
                // Success is reported without checking the results of Delete or Create.
                return new BaseResult
                {
                    Success = true,
                    Message = "数据关联成功!"
                };
            }
        }
        
    }
}
