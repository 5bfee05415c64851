using System.Collections.Generic;
using Dradatec.Information.Entitys;

namespace Dradatec.Information.Services.Dtos.HomeMainService {
    /// <summary>
    /// FindMainmenuOutput
    /// </summary>
    public class FindMainmenuOutput {
        #region 属性

        /// <summary>
        /// 项目列表
        /// </summary>
        public List<MisProjectEntity> MisProjectEntityList { get; set; }

        /// <summary>
        /// 菜单表
        /// </summary>
        public List<MisMenuEntity> MisMenuList { get; set; }

        /// <summary>
        /// 快捷方式列表
        /// </summary>
        public List<MisMenuShortcutEntity> MisMenuShortcutList { get; set; }

        #endregion
    }
}
