using System.Collections.Generic;
using MisMenuEntity = Dradatec.Information.Modules.MisMenu;

namespace Dradatec.Information.WebUI.Admin.ViewModels
{
    /// <summary>
    /// 菜单试图模型
    /// </summary>
    public class MisMenuViewModel : BaseViewModel
    {
        #region 属性

        /// <summary>
        /// 当前菜单
        /// </summary>
        public MisMenuEntity CurrentInfo { get; set; } = new MisMenuEntity();

        /// <summary>
        /// 菜单列表
        /// </summary>
        public List<MisMenuEntity> MisMenuList { get; set; }

        #endregion
    }
}
