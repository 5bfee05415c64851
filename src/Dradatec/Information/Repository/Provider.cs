/*
 * Supplies entity repositories, the site string cache and the online-record refresh. Repository<T>
 * returns a new T, because each entity acts as its own data mapper. Cache is resolved from
 * ContextContainer on each access. SaveUserOnline updates the mis_UserOnline row that belongs to
 * the current request's certificate.
 */
using System;
using Util.Mapping;
using Dradatec.Information.Common;
using Dradatec.Information.Modules;
using Dradatec.Information.Refer;

namespace Dradatec.Information.Repository
{
    /// <summary>
    /// 数据与缓存的提供者
    /// </summary>
    public static partial class provider
    {
        /// <summary>
        /// 实体的仓储(实体自身即数据映射)
        /// </summary>
        public static T Repository<T>() where T : BaseMapper<T>, new()
        {
            // A fresh mapper for each call; no state is shared between calls.
            return new T();
        }
        /// <summary>
        /// 站点字符串缓存
        /// </summary>
        public static StringCache<StringCacheDynamic> Cache
        {
            get { return ContextContainer.Container.Resolve<StringCache<StringCacheDynamic>>(); }
        }
        /// <summary>
        /// 刷新当前证书的在线记录
        /// </summary>
        public static void SaveUserOnline(MisUserOnline online)
        {
            // The row is chosen by sGlobal.info's Guid, not by any field of online. This must run
            // after AuthenticateConfig.CreateUser in the same request, because sGlobal.info is
            // null before that.
            new MisUserOnline().Execute("UPDATE mis_UserOnline SET DatLastTime = @DatLastTime, LoginIp = @LoginIp, BrowserInfo = @BrowserInfo, OSInfo = @OSInfo WHERE UserGuid = @UserGuid",
                new { online.DatLastTime, online.LoginIp, online.BrowserInfo, online.OSInfo, UserGuid = sGlobal.info.Value.GuidCode });
        }
    }
}
