using System.Collections.Generic;
using Dradatec.Distributed.Entitys;

namespace Dradatec.Distributed.WebBasics
{
    /// <summary>
    /// 主视图信息
    /// </summary>
    public class MainViewInfo
    {
        /// <summary>
        /// 返回的URL
        /// </summary>
        public string ReturnUrl { get; set; }

        /// <summary>
        /// 临时消息，用于显示到视图中的底部信息
        /// </summary>
        public string TempMssage { get; set; }

        /// <summary>
        /// 登录结果
        /// </summary>
        public bool LoginResult { get; set; } = true;

        /// <summary>
        /// 登录返回消息
        /// </summary>
        public string LoginMssage { get; set; }

        /// <summary>
        /// 在线数量
        /// </summary>
        public int OnlineCount { get; set; }

        /// <summary>
        /// 当前用户的在线信息
        /// </summary>
        public MisUserOnlineEntity CurrentUserOnline { get; set; }

        /// <summary>
        /// 主菜单列表
        /// </summary>
        public List<MisMenuEntity> MisMenuList { get; set; }

        /// <summary>
        /// 主菜单列表快捷方式
        /// </summary>
        public List<MisMenuShortcutEntity> MisMenuShortcutList { get; set; }
    }
}
