using Dradatec.Distributed.Common;
using System;
namespace Dradatec.Distributed.Entitys
{
    /// <summary>
    /// 在线用户
    /// </summary>    
    public class MisUserOnlineEntity
    {
        /// <summary>
        /// 主菜单地址
        /// </summary>
        public string MenuUrl { get; set; }
        /// <summary>
        /// 已加载初始数据
        /// </summary>
        public bool IsInitializeLoaded { get; set; } = false;
        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// 昵称
        /// </summary>     
        public string NickName { get; set; }

        /// <summary>
        /// 用户类型（User 用户 , Administrator 管理员）
        /// </summary>
        public Dradatec.Distributed.Common.MisUserType UserType { get; set; }
        /// <summary>
        /// 用户guid
        /// </summary>
        public string UserGuid { get; set; }
        /// <summary>
        /// 用户ID
        /// </summary>
        public Int32 UserID { get; set; }

        /// <summary>
        /// 登录IP地址
        /// </summary>
        public string LoginIp { get; set; }

        /// <summary>
        /// 登录时间
        /// </summary>     
        public DateTime DatLogin { get; set; }

        /// <summary>
        /// 最后时间
        /// </summary>     
        public DateTime DatLastTime { get; set; }
    }
}
