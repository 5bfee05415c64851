/*
 * Holds per-request identity state and request helpers for the web layer.
 * AuthenticateConfig.AuthenticateUser turns the forms-authentication name into a UserCertificate
 * and accepts it only while an online record with its Guid exists. AuthenticateConfig.CreateUser
 * stores that certificate and the MisUser in HttpContext.Items, where sGlobal reads them for the
 * rest of the request. Until CreateUser has run, sGlobal reports null and 0. WebHelper builds
 * redirect addresses and reads client details from the current request, and ReferExtensions adds
 * small helpers for exceptions, dictionaries, strings, view paths and the cache.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Caching;
using System.Web.Mvc;
using System.Web.Security;
using Dradatec.Information.Common;
using Dradatec.Information.Modules;

namespace Dradatec.Information.Refer
{
    /// <summary>
    /// 当前请求的全局信息:登录证书、操作人、页码参数名
    /// </summary>
    public static class sGlobal
    {
        /// <summary>
        /// 页码参数名
        /// </summary>
        public const string pageIndex = "pageIndex";
        /// <summary>
        /// 本次请求已验证的用户证书(未验证为null)
        /// </summary>
        public static Lazy<UserCertificate> info
        {
            // HttpContext.Items lives for one request only, so the certificate never carries over
            // between requests. It is null outside a request or before CreateUser.
            get { return HttpContext.Current == null ? null : HttpContext.Current.Items["sGlobal.info"] as Lazy<UserCertificate>; }
        }
        private static MisUser User
        {
            // Read from the same per-request Items store under the key that CreateUser writes.
            get { return HttpContext.Current == null ? null : HttpContext.Current.Items["sGlobal.user"] as MisUser; }
        }
        /// <summary>
        /// 操作人名称
        /// </summary>
        public static string opName { get { return User == null ? null : User.UserName; } }
        /// <summary>
        /// 操作人ID
        /// </summary>
        public static int opID { get { return User == null ? 0 : User.ID; } }
    }

    /// <summary>
    /// 身份认证:FormsAuthentication 票据的名称为 UserManager 的身份名(用户ID+在线Guid)
    /// </summary>
    public static class AuthenticateConfig
    {
        /// <summary>
        /// 从认证票据取用户证书,在线记录已不存在(已退出或被踢出)时为null
        /// </summary>
        public static UserCertificate AuthenticateUser()
        {
            var user = HttpContext.Current.User;
            // Anonymous requests return null before any certificate lookup.
            if (user == null || !user.Identity.IsAuthenticated) return null;
            var cert = UserManager.GetUserCertificate(user.Identity.Name);
            if (cert == null) return null;
            string guid = cert.GuidCode;
            // The certificate is accepted only while a mis_UserOnline row has its Guid. Deleting
            // that row, by logging off or being kicked out, rejects later requests even though the
            // ticket is still valid.
            return new MisUserOnline().ExistsByWhere(m => m.UserGuid == guid) ? cert : null;
        }
        /// <summary>
        /// 记下本次请求的证书和用户
        /// </summary>
        public static void CreateUser(UserCertificate userCert, MisUser user)
        {
            // Stored as an already-resolved Lazy because sGlobal.info is typed that way, so
            // readers must use .Value. The key strings must match the ones sGlobal reads.
            HttpContext.Current.Items["sGlobal.info"] = new Lazy<UserCertificate>(() => userCert);
            HttpContext.Current.Items["sGlobal.user"] = user;
        }
    }

    /// <summary>
    /// 请求相关的辅助方法
    /// </summary>
    public static class WebHelper
    {
        private static HttpRequest Request { get { return HttpContext.Current.Request; } }
        public static string GetIP() { return Request.UserHostAddress; }
        public static string GetDomain() { return Request.Url.Host; }
        /// <summary>
        /// 域名是否在允许列表(逗号分隔,* 为全部)中
        /// </summary>
        public static bool CheckDomain(string domain, string allowedList)
        {
            // A blank allowed list rejects every domain.
            if (string.IsNullOrWhiteSpace(allowedList)) return false;
            // Entries are trimmed, and a "*" anywhere allows all domains. Names compare
            // case-insensitively, so "A.com" against "b.com, a.com" gives true.
            return allowedList.Split(',').Any(d => d.Trim() == "*" || string.Equals(d.Trim(), domain, StringComparison.OrdinalIgnoreCase));
        }
        /// <summary>
        /// 未登录时转向的登录地址(带返回地址)
        /// </summary>
        public static string GotoNoRight()
        {
            // The return address is the raw URL, including its query, URL-encoded.
            return FormsAuthentication.LoginUrl + "?returnUrl=" + HttpUtility.UrlEncode(Request.RawUrl);
        }
        /// <summary>
        /// 无权限时转向的提示地址
        /// </summary>
        public static string GotoNoRight(string deniedPath)
        {
            // Built from "~" + DirectoryManage + "Home/Error". For example, "/Admin/" gives the
            // application-root path "Admin/Home/Error" with the denied path in msg.
            return VirtualPathUtility.ToAbsolute("~" + PageHelper.DirectoryManage + "Home/Error") + "?msg=" + HttpUtility.UrlEncode("当前用户无以下权限:" + deniedPath);
        }
        /// <summary>
        /// Falls back to the raw user-agent string when no browser capabilities are available.
        /// </summary>
        public static string GetBrowser() { return Request.Browser == null ? Request.UserAgent : Request.Browser.Browser + " " + Request.Browser.Version; }
        public static string GetOSInfo() { return Request.Browser == null ? null : Request.Browser.Platform; }
        public static string GetMapPath(string virtualPath) { return HttpContext.Current.Server.MapPath(virtualPath); }
    }

    /// <summary>
    /// MVC 辅助方法
    /// </summary>
    public static class MvcHelper
    {
        public static bool IsChildAction(ControllerContext context) { return context.IsChildAction; }
    }

    /// <summary>
    /// 扩展方法
    /// </summary>
    public static class ReferExtensions
    {
        /// <summary>
        /// 最内层异常
        /// </summary>
        public static Exception GetInnerException(this Exception ex)
        {
            while (ex.InnerException != null) ex = ex.InnerException;
            // Returns ex itself when it has no inner exception.
            return ex;
        }
        /// <summary>
        /// 字典是否含有键且其值(按文本)等于给定值
        /// </summary>
        public static bool Contains(this Dictionary<string, object> dic, string key, object value)
        {
            object v;
            // Values compare as text, so a stored 1 matches "1". A stored null never matches.
            return dic.TryGetValue(key, out v) && v != null && v.ToString() == value.ToString();
        }
        public static bool IsNullOrWhiteSpace(this string s) { return string.IsNullOrWhiteSpace(s); }
        public static string FormatWith(this string format, params object[] args) { return string.Format(format, args); }
        /// <summary>
        /// 视图名:以~或/开头的路径原样使用,其余为当前控制器的视图名
        /// </summary>
        public static string ExplainViewPath(this Controller controller, string viewName)
        {
            // Paths starting with ~ or / are used unchanged.
            if (viewName.StartsWith("~") || viewName.StartsWith("/")) return viewName;
            // Example: controller "User" and view "Edit" give "~/Views/User/Edit.cshtml". The area
            // route value is not used.
            return "~/Views/" + controller.ControllerContext.RouteData.Values["controller"] + "/" + viewName + ".cshtml";
        }
        public static DictionaryEntry[] ToArray(this Cache cache)
        {
            // Copies the entries into an array, so callers can remove cache items while they loop.
            return cache.Cast<DictionaryEntry>().ToArray();
        }
    }
}
