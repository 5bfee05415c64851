using System.Collections.Generic;
using Dradatec.Application.Entitys;
using Dradatec.Information.WebUI.Admin.Models;

namespace Dradatec.Information.WebUI.Admin.ViewModels
{
    /// <summary>
    /// 后台首页
    /// </summary>
    public class HomeViewModel : MainViewInfo
    {
        #region 属性

        /// <summary>
        /// 用户数量
        /// </summary>
        public int UserCount { get; set; }

        /// <summary>
        /// 公司数量
        /// </summary>
        public int TenantCount { get; set; }

        /// <summary>
        /// 项目数量
        /// </summary>
        public int ProjectCount { get; set; }

        /// <summary>
        /// 示例数量
        /// </summary>
        public int ExampleCount { get; set; }

        /// <summary>
        /// 分派角色列表
        /// </summary>
        public List<MisRoleExtendEntity> MisRoleExtendList { get; set; }

        /// <summary>
        /// 系统信息
        /// </summary>
        public SysInformation SysInfo { get; set; }
        #endregion
    }
}
