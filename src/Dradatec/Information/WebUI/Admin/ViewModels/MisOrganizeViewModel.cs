using System.Collections.Generic;
using Dradatec.Information.Entitys;

namespace Dradatec.Information.WebUI.Admin.ViewModels
{
    /// <summary>
    /// 机构试图模型
    /// </summary>
    public class MisOrganizeViewModel
    {
        #region 属性

        /// <summary>
        /// 父级主键
        /// </summary>
        /// <remarks>
        /// 父级按钮查询数据显示，参数
        /// </remarks>
        public int? ParentId { get; set; }

        /// <summary>
        /// 当前机构
        /// </summary>
        public MisOrganizeEntity CurrentInfo { get; set; }

        /// <summary>
        /// 查询列表
        /// </summary>
        public List<MisOrganizeEntity> MisOrganizeList { get; set; }

        #endregion
    }
}
