using System;

namespace Dradatec.Information.Services.Dtos.ServerBaseDataService
{
    /// <summary>
    /// ClientConfigOutput implement
    /// </summary>
    public class ClientConfigOutput
    {
        /// <summary>
        /// 拉取间隔（秒）
        /// </summary>
        public int PullInterval { get; set; }

        /// <summary>
        /// 开启数据权限
        /// </summary>
        public bool IsShareUserData { get; set; }

        /// <summary>
        /// 系统有效期
        /// </summary>
        public DateTime DatValid { get; set; }

        /// <summary>
        /// 拉取系统参数
        /// </summary>
        public bool IsSettingPulled { get; set; }

        /// <summary>
        /// 拉取菜单
        /// </summary>
        public bool IsMenuPulled { get; set; }

        /// <summary>
        /// 拉取系统菜单快捷方式
        /// </summary>
        public bool IsMenuShortcutPulled { get; set; }

        /// <summary>
        /// 拉取系统功能权限
        /// </summary>
        public bool IsRightsPulled{ get; set; }

        /// <summary>
        /// 拉取系统功能页面权限
        /// </summary>
        public bool IsRightsPagePulled{ get; set; }

        /// <summary>
        /// 拉取角色
        /// </summary>
        public bool IsRolePulled { get; set; }

        /// <summary>
        /// 拉取角色拓展
        /// </summary>
        public bool IsRoleExtendPulled { get; set; }

        /// <summary>
        /// 拉取角色权限
        /// </summary>
        public bool IsRoleRightsPulled { get; set; }

        /// <summary>
        /// 拉取人员
        /// </summary>
        public bool IsUserPulled { get; set; }

        /// <summary>
        /// 拉取人员角色
        /// </summary>
        public bool IsUserRolePulled { get; set; }
    }
}
