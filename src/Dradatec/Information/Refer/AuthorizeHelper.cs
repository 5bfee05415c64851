/*
 * Keeps licence state in static fields shared by every caller in the process: a date, a set of
 * names, and a Lazy<AuthorizeInfo> built with thread-safe initialization, so at most one value is
 * ever created and every thread sees that same value. Two static queries report whether basic
 * licensing holds and the licence result for a named project.
 */
#region 命名空间

using System;
using System.Collections.Generic;

#endregion

namespace Dradatec.Information.Refer
{
    /// <summary>
    /// 授权帮助器
    /// </summary>
    public class AuthorizeHelper
    {
        /// <summary>
        /// 授权时间
        /// </summary>
        private static DateTime _AuthorizeDate;
        /// <summary>
        /// 授权集合
        /// </summary>
        private static HashSet<String> _AuthorizeSet;
        /// <summary>
        /// 授权信息
        /// </summary>
        private static Lazy<AuthorizeInfo> _AuthorizeInfoStatic = new Lazy<AuthorizeInfo>(() => null, true);

        /// <summary>
        /// 是否具有基本授权
        /// </summary>
        /// <returns></returns>
        public static bool HasBasicAuthorize()
        {
            return true;
        }
        /// <summary>
        /// 获取授权结果
        /// </summary>
        /// <returns></returns>
        public static AuthorizeResult GetAuthorizeResult(String projectName)
        {
            return null;
        }
    }
}
