namespace Dradatec.Information.Services.Dtos.MisRoleService {
    using System.Collections.Generic;
    using Dradatec.Information.Entitys;

    /// <summary>
    /// FindPageModelOutput
    /// </summary>
    public class FindPageModelOutput {
        #region 属性

        /// <summary>
        /// 项目列表
        /// </summary>
        public List<MisProjectEntity> MisProjectList { get; set; }

        /// <summary>
        /// 角色列表
        /// </summary>
        public List<MisRoleEntity> MisRoleList { get; set; }

        #endregion
    }
}
