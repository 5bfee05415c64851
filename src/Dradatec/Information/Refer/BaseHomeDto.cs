#region 命名空间

using System.Collections.Generic;
using Dradatec.Information.Modules;

#endregion

namespace Dradatec.Information.Refer
{
    /// <summary>
    /// 首页基础数据
    /// </summary>
    public class BaseHomeDto
    {
        /// <summary>
        /// 返回地址
        /// </summary>
        public string ReturnUrl { get; set; }
        /// <summary>
        /// 临时信息
        /// </summary>
        public string TempMssage { get; set; }
        /// <summary>
        /// 登录结果
        /// </summary>
        public bool LoginResult { get; set; }
        /// <summary>
        /// 登录信息
        /// </summary>
        public string LoginMssage { get; set; }
        /// <summary>
        /// 在线数量
        /// </summary>
        public int OnlineCount { get; set; }
        /// <summary>
        /// 当前用户信息
        /// </summary>
        public MisUser CurrentUser { get; set; }
        /// <summary>
        /// 项目列表
        /// </summary>
        public List<MisProject> MisProjectList { get; set; }
        /// <summary>
        /// 菜单列表
        /// </summary>
        public List<MisMenu> MisMenuList { get; set; }
        /// <summary>
        /// 收藏菜单列表
        /// </summary>
        public List<MisMenuShortcut> MisMenuShortcutList { get; set; }
    }
}
