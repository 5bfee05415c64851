using System.Collections.Generic;
using Dradatec.Information.Entitys;

namespace Dradatec.Information.Services.Dtos.MisMaintainService {
    /// <summary>
    /// FindMaintainUserOutput
    /// </summary>
    public class FindMaintainUserOutput {
        #region 属性

        /// <summary>
        /// 用户实体
        /// </summary>
        public MisUserEntity User { get; set; }

        /// <summary>
        /// 用户锁定列表
        /// </summary>
        public List<MisUserOnlineEntity> UserOnlineList { get; set; }

        /// <summary>
        /// 用户角色列表
        /// </summary>
        public List<MisUserRoleEntity> UserRoleList { get; set; }

        /// <summary>
        /// 项目列表
        /// </summary>
        public List<MisProjectEntity> ProjectList { get; set; }

        /// <summary>
        /// 角色列表
        /// </summary>
        public List<MisRoleEntity> RoleList { get; set; }

        #endregion
    }
}
