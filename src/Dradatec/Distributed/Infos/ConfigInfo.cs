using Dradatec.Distributed.Config;
using Dradatec.Application;
using System;

namespace Dradatec.Distributed.Infos
{
    /// <summary>
    /// 配置相关信息
    /// </summary>
    public class ConfigInfo
    {
        /// <summary>
        /// 同步cache配置数据间隔(单位为10秒)
        /// </summary>        
        public int PullInterval { get; set; }


        /// <summary>
        /// 是否共享用户数据
        /// </summary>        
        public bool IsShareUserData { get; set; } = true;


        /// <summary>
        /// 授权有效期
        /// </summary>        
        public DateTime DatValid { get; set; }


        /// <summary>
        /// 是否已加载系统配置
        /// </summary>        
        public bool IsSettingPulled { get; set; }

        /// <summary>
        /// 是否已加载菜单
        /// </summary>        
        public bool IsMenuPulled { get; set; }

        /// <summary>
        /// 是否已加载菜单快捷键
        /// </summary>        
        public bool IsMenuShortcutPulled { get; set; }

        /// <summary>
        /// 是否已加载权限
        /// </summary>        
        public bool IsRightsPulled { get; set; }

        /// <summary>
        /// 是否已加载权限页面
        /// </summary>        
        public bool IsRightsPagePulled { get; set; }

        /// <summary>
        /// 是否已加载角色
        /// </summary>        
        public bool IsRolePulled { get; set; }

        /// <summary>
        /// 是否已加载扩展角色
        /// </summary>        
        public bool IsRoleExtendPulled { get; set; }

        /// <summary>
        /// 是否已加载角色权限
        /// </summary>
        public bool IsRoleRightsPulled { get; set; }

        /// <summary>
        /// 是否已加载用户
        /// </summary>        
        public bool IsUserPulled { get; set; }

        /// <summary>
        /// 是否已加载用户角色
        /// </summary>
        public bool IsUserRolePulled { get; set; }
    }
}
