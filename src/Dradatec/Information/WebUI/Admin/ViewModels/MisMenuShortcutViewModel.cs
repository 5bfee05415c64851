using System.Collections.Generic;
using Dradatec.Application.Entitys;

namespace Dradatec.Information.WebUI.Admin.ViewModels
{
    /// <summary>
    /// 功能列表试图模型
    /// </summary>
    public class MisMenuShortcutViewModel : BaseViewModel
    {
        #region 属性

        /// <summary>
        /// 当前功能
        /// </summary>
        public MisMenuShortcutEntity CurrentInfo { get; set; }

        /// <summary>
        /// 查询列表
        /// </summary>
        public List<MisMenuShortcutEntity> MisMenuShortcutList { get; set; }
        #endregion
    }
}
