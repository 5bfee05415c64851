using System.Collections.Generic;
using Dradatec.Information.Refer;
using Dradatec.Information.Modules;

namespace Dradatec.WebFrame.WebUI.Models
{
    /// <summary>
    /// Mis权限Dto类
    /// </summary>
    public class MisRightsDto : BaseDto
    {
        #region 公共属性

        /// <summary>
        /// 当前菜单
        /// </summary>
        public MisMenu CurrentMenu { get; set; }

        /// <summary>
        /// MisRights列表
        /// </summary>
        public List<MisRights> MisRightsList { get; set; }

        /// <summary>
        /// MisRightsPage列表
        /// </summary>
        public List<MisRightsPage> MisRightsPageList { get; set; }

        #endregion
    }
}
