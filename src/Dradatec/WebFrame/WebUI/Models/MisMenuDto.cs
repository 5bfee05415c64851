using System.Collections.Generic;
using Dradatec.Information.Refer;
using Dradatec.Information.Modules;

namespace Dradatec.WebFrame.WebUI.Models
{
    /// <summary>
    /// Mis菜单Dto类
    /// </summary>
    public class MisMenuDto : BaseDto
    {
        #region 公共属性

        /// <summary>
        /// 当前信息
        /// </summary>
        public MisMenu CurrentInfo { get; set; }

        /// <summary>
        /// MisMenu列表
        /// </summary>
        public List<MisMenu> MisMenuList { get; set; }

        #endregion
    }
}
