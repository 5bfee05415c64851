namespace Dradatec.Information.Services.Dtos.MisRoleService {
    using System.Collections.Generic;
    using Dradatec.Information.Entitys;

    /// <summary>
    /// UpdateExtendInput
    /// </summary>
    public class UpdateExtendInput {
        #region 属性

        /// <summary>
        /// 角色ID
        /// </summary>
        public int RoleID { get; set; }

        /// <summary>
        /// 操作人
        /// </summary>
        public string OperName { get; set; }

        /// <summary>
        /// 角色扩展数据列表
        /// </summary>
        public List<MisRoleExtendEntity> MisRoleExtendList { get; set; }

        #endregion
    }
}
