using System.Collections.Generic;
using Dradatec.Application.WebBasics;
using Dradatec.Information.Entitys;

namespace Dradatec.Information.WebUI.Admin.ViewModels
{
    /// <summary>
    /// 配置
    /// </summary>
    public class MainViewInfo : Application.WebBasics.MainViewInfo
    {
        #region 属性

        /// <summary>
        /// 当前项目主键
        /// </summary>
        public int CurrentProjectID { get; set; }

        /// <summary>
        /// 角色名称
        /// </summary>
        public string RoleNames { get; set; }

        /// <summary>
        /// 项目列表
        /// </summary>
        public List<MisProjectEntity> MisProjectList { get; set; }

        #endregion
    }
}
