using System.Collections.Generic;
using Dradatec.Information.Refer;
using Dradatec.Information.Modules;

namespace Dradatec.WebFrame.WebUI.Models
{
    /// <summary>
    /// Mis菜单快捷方式Dto类
    /// </summary>
    public class MisMenuShortcutDto : BaseDto
    {
        #region 公共属性

        /// <summary>
        /// 当前信息
        /// </summary>
        public MisMenuShortcut CurrentInfo { get; set; }

        /// <summary>
        /// MisMenuShortcut列表
        /// </summary>
        public List<MisMenuShortcut> MisMenuShortcutList { get; set; }

        #endregion
    }
}
