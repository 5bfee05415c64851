using System.Collections.Generic;
using Dradatec.Information.Entitys;

namespace Dradatec.Information.Services.Dtos.MisMaintainService {
    /// <summary>
    /// FindMaintainRoleOutput
    /// </summary>
    public class FindMaintainRoleOutput {
        #region 属性

        /// <summary>
        /// 角色实体
        /// </summary>
        public MisRoleEntity Role { get; set; }

        /// <summary>
        /// 项目
        /// </summary>
        public MisProjectEntity Project { get; set; }

        /// <summary>
        /// 用户角色列表
        /// </summary>
        public List<MisUserRoleEntity> UserRoleList { get; set; }

        /// <summary>
        /// 角色权限列表
        /// </summary>
        public List<MisRoleRightsEntity> RoleRightsList { get; set; }

        /// <summary>
        /// 角色扩展数据列表
        /// </summary>
        public List<MisRoleExtendEntity> RoleExtendList { get; set; }

        #endregion

        /// <summary>
        /// 权限列表
        /// </summary>
        public List<MisRightsEntity> RightsList { get; set; }

        /// <summary>
        /// 权限页列表
        /// </summary>
        public List<MisRightsPageEntity> RightsPageList { get; set; }

    }
}
