using System.Collections.Generic;
using Dradatec.Information.Entitys;

namespace Dradatec.Information.Services.Dtos.MisMaintainService {
    /// <summary>
    /// FindMaintainMenuOutput
    /// </summary>
    public class FindMaintainMenuOutput {
        #region 属性

        /// <summary>
        /// 菜单实体
        /// </summary>
        public MisMenuEntity Menu { get; set; }

        /// <summary>
        /// 项目
        /// </summary>
        public MisProjectEntity Project { get; set; }

        /// <summary>
        /// 权限列表
        /// </summary>
        public List<MisRightsEntity> RightsList { get; set; }

        /// <summary>
        /// 权限页列表
        /// </summary>
        public List<MisRightsPageEntity> RightsPageList { get; set; }

        #endregion
    }
}
