using System.Collections.Generic;
using Dradatec.Information.Entitys;

namespace Dradatec.Information.WebUI.Admin.ViewModels
{
    /// <summary>
    /// 基础型试图模型
    /// </summary>
    public class BaseViewModel
    {
        #region 属性

        /// <summary>
        /// 用户主键
        /// </summary>
        public int UserID { get; set; }

        /// <summary>
        /// 当前项目主键
        /// </summary>
        public int ClientProjectID { get; set; }


        /// <summary>
        /// 项目列表
        /// </summary>
        public List<MisProjectEntity> MisProjectList { get; set; }
        #endregion
    }
}
