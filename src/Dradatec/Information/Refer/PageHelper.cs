/*
 * Static helpers for pages: site settings read once, rights checks, view lookup,
 * forms-authentication cookies and rendering views to strings. The static constructor reads
 * IsUseErrorPage and MaxRequestLength from appSettings. It also copies the SiteDirectory entries
 * into AreaList and takes the current area from them, which GetManageUrlPrefix then uses to build
 * paths. The ticket helpers encrypt and decrypt FormsAuthenticationTicket values, and
 * RenderCacheResult caches the HTML that RenderViewResult produces.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using System.Configuration;
using Dradatec.Information.Common;
using Dradatec.Information.Config;
using Dradatec.Information.Repository;
using Dradatec.Information.Modules;

namespace Dradatec.Information.Refer
{
    /// <summary>
    /// 页面渲染辅助类
    /// </summary>
    public sealed class PageHelper
    {
        private static bool isUseErrorPage = true;
        /// <summary>
        /// Upper limit used when MaxRequestLength is absent or not an integer.
        /// </summary>
        private static int maxRequestLength = 2097152000;
        /// <summary>
        /// Kept when no SiteDirectory entry is marked current.
        /// </summary>
        private static string currentArea = "Manage";
        private static List<SiteDirectoryItem> areaList = null;

        static PageHelper()
        {
            // Only the exact lowercase string "true" turns this on; "True" or a missing key gives
            // false.
            isUseErrorPage = ConfigurationManager.AppSettings["IsUseErrorPage"] == "true";
            string value = ConfigurationManager.AppSettings["MaxRequestLength"];
            // A missing key keeps the default. An unparsable value such as "abc" makes TryParse
            // set 0 and return false, so the default is restored.
            if (value != null && !int.TryParse(value, out maxRequestLength))
            {
                maxRequestLength = 2097152000;
            }
            areaList = new List<SiteDirectoryItem>();
            // The SiteDirectory section must exist. Otherwise GetConfigInfo returns null, this
            // line throws, and the failed type initializer makes every later use of PageHelper
            // fail as well.
            List<SiteDirectoryItem> items = SiteDirectory.GetConfigInfo().AreaInfos;
            foreach (SiteDirectoryItem item in items)
            {
                areaList.Add(item);
                // If several entries are current, the last one in config order wins.
                if (item.IsCurrent)
                {
                    currentArea = item.Area;
                }
            }
        }

        /// <summary>
        /// 是否使用自定义错误页面
        /// </summary>
        public static bool IsUseErrorPage
        {
            get { return isUseErrorPage; }
        }

        /// <summary>
        /// 最大上传限制
        /// </summary>
        public static int MaxRequestLength
        {
            get { return maxRequestLength; }
        }
        /// <summary>
        /// 站点目录路径
        /// </summary>
        public static string DirectoryManage
        {
            get { return "/initial/Manage/Views/"; }
        }
        /// <summary>
        /// 获取管理端Layout地址前缀
        /// </summary>
        /// <returns></returns>
        public static string GetManageLayoutPrefix()
        {
            return GetManageUrlPrefix();
        }
        /// <summary>
        ///  获取管理端Url地址前缀
        /// </summary>
        /// <returns></returns>
        public static string GetManageUrlPrefix()
        {
            // With the area "Manage" this gives "/initial/Manage/Views/Manage/shared";
            // GetManageLayoutPrefix returns the same string.
            return DirectoryManage + currentArea + "/shared";
        }
        /// <summary>
        /// 获取树深度前缀占位
        /// </summary>
        /// <param name="depth">深度指</param>
        /// <param name="defaultVal">占位符</param>
        /// <returns></returns>
        public static string GetSpaceByDepth(int depth, string defaultVal = " ")
        {
            // Pads to (depth - 1) times the placeholder's length, using only its first character.
            // Depth 3 with "--" gives "----" and depth 1 gives an empty string. Depth 0 or less
            // gives a negative width, which PadLeft rejects with an exception.
            return "".PadLeft((depth - 1) * defaultVal.Length, defaultVal.ToCharArray()[0]);
        }
        /// <summary>
        /// 站点目录集合
        /// </summary>
        public static List<SiteDirectoryItem> AreaList
        {
            get { return areaList; }
        }
        /// <summary>
        /// 是否有权限
        /// </summary>
        /// <param name="userID">用户ID</param>
        /// <param name="projectID">项目ID 没有传0</param>
        /// <param name="areaName">区域名</param>
        /// <param name="controllerName">Controller名称</param>
        /// <param name="actionName">Action方法名称</param>
        /// <param name="httpMethod">http 请求类型</param>
        /// <returns></returns>
        public static bool HasRights(int userID, int projectID, string areaName, string controllerName, string actionName, string httpMethod)
        {
            // No rights, whether cached or loaded, means no access.
            var rights = CacheHelper.GetRightsPages(userID);
            if (rights == null)
            {
                return false;
            }
            if (rights.CheckRight(projectID, areaName, controllerName, actionName, httpMethod))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 是否存在视图
        /// </summary>
        /// <param name="controllerDirectory"></param>
        /// <param name="viewName"></param>
        /// <returns></returns>
        public static bool ExistsView(string controllerDirectory, string viewName)
        {
            // Looks in the controller directory first, then in its own Shared subfolder, both for
            // a .cshtml file; for example, "~/Views/Home" with "List" checks Home\List.cshtml,
            // then Home/Shared\List.cshtml.
            string path = WebHelper.GetMapPath(controllerDirectory) + "\\" + viewName + ".cshtml";
            if (File.Exists(path))
            {
                return true;
            }
            path = WebHelper.GetMapPath(controllerDirectory + "/Shared") + "\\" + viewName + ".cshtml";
            return File.Exists(path);
        }

        /*以下用于OAuth客户端认证*/
        public const string ClientCookieName = "ClientName";
        /// <summary>
        /// 创建认证密文
        /// </summary>
        /// <param name="timeoutMinutes"></param>
        /// <param name="isPersistent"></param>
        /// <param name="cookiePath"></param>
        public static string CreateAuthorize(string userName, string userData, int timeoutMinutes = 30, bool isPersistent = false, string cookiePath = "/")
        {
            // Ticket version 1, issued now and expiring timeoutMinutes later; the encrypted string
            // is returned without setting any cookie.
            return FormsAuthentication.Encrypt(new FormsAuthenticationTicket(1, userName, DateTime.Now
                , DateTime.Now.AddMinutes(timeoutMinutes), isPersistent, userData, cookiePath));
        }
        /// <summary>
        /// OAuth解密
        /// </summary>
        /// <param name="cookieValue"></param>
        /// <returns></returns>
        public static KeyValueInfo<string> DecryptAuthorize(string cookieValue)
        {
            // Reverses CreateAuthorize: the key is the ticket's user name and the value its user
            // data; an unreadable or expired ticket gives null.
            var ticket = FormsAuthentication.Decrypt(cookieValue);
            if (ticket == null || ticket.Expired)
            {
                return null;
            }
            return new KeyValueInfo<string>(ticket.Name, ticket.UserData);
        }
        /// <summary>
        /// OAuth写HttpOnly的Cookie
        /// </summary>
        /// <param name="cookieName">key</param>
        /// <param name="cookieValue">value</param>
        /// <param name="timeoutMinutes">过期分钟[默认30]</param>
        /// <param name="isPersistent">是否持久</param>
        /// <param name="cookiePath">cookie作用路径[默认/]</param>
        public static void AuthorizeTicket(HttpContextBase context, string userName, string userData, string cookieName = ClientCookieName, int timeoutMinutes = 30, bool isPersistent = false, string cookiePath = "/")
        {
            // Builds the same ticket as CreateAuthorize, then stores it in a cookie on the
            // response.
            var cookieValue = FormsAuthentication.Encrypt(new FormsAuthenticationTicket(1, userName, DateTime.Now
                , DateTime.Now.AddMinutes(timeoutMinutes), isPersistent, userData, cookiePath));
            HttpCookie httpCookie = new HttpCookie(cookieName, cookieValue);
            // HttpOnly keeps the cookie out of reach of page scripts.
            httpCookie.HttpOnly = true;
            // The browser keeps a persistent cookie for 365 days, though the ticket inside still
            // expires after timeoutMinutes; otherwise it is a session cookie.
            if (isPersistent)
            {
                httpCookie.Expires = DateTime.Now.AddDays(365);
            }
            context.Response.Cookies.Add(httpCookie);
        }
        /// <summary>
        /// OAuth验证
        /// </summary>
        /// <param name="context"></param>
        /// <param name="cookieName"></param>
        /// <returns></returns>
        public static KeyValueInfo<string> GetAuthorizeValue(HttpContextBase context, string cookieName = ClientCookieName)
        {
            HttpCookie httpCookie = context.Request.Cookies[cookieName];
            // Returns null when the cookie is absent or blank, or its ticket is unreadable or
            // expired, so callers must treat null as signed out.
            if (httpCookie == null || httpCookie.Value.IsNullOrWhiteSpace())
            {
                return null;
            }
            var ticket = FormsAuthentication.Decrypt(httpCookie.Value);
            if (ticket == null || ticket.Expired)
            {
                return null;
            }
            return new KeyValueInfo<string>(ticket.Name, ticket.UserData);
        }
        /// <summary>
        /// OAuth删除用户认证
        /// </summary>
        /// <param name="context"></param>
        /// <param name="cookieName"></param>
        public static void RemoveAuthorize(HttpContextBase context, string cookieName = ClientCookieName)
        {
            // Nothing is sent when the request carried no such cookie.
            HttpCookie httpCookie = context.Request.Cookies[cookieName];
            if (httpCookie != null)
            {
                // The cookie is removed from the response, emptied, given yesterday's expiry and
                // added back, which makes the browser delete it.
                context.Response.Cookies.Remove(cookieName);
                httpCookie.Values.Clear();
                httpCookie.Expires = DateTime.Now.AddDays(-1);
                context.Response.Cookies.Add(httpCookie);
            }
        }

        /*以下用于输出缓存*/
        /// <summary>
        /// 缓存视图结果
        /// </summary>
        /// <param name="controller"></param>
        /// <param name="viewName"></param>
        /// <param name="cacheKey"></param>
        /// <param name="timeOutMinutes"></param>
        /// <returns></returns>
        public static ContentResult RenderCacheResult(Controller controller, string viewName, string cacheKey, int timeOutMinutes = 2, System.Text.Encoding coding = null)
        {
            // Cached HTML is used while present; a blank or missing entry triggers a new render.
            var content = provider.Cache.Get(cacheKey) as string;
            if (string.IsNullOrWhiteSpace(content))
            {
                content = RenderViewResult(controller, viewName);
                // An empty render returns "Not Found!" and is not cached, so the next call renders
                // again.
                if (string.IsNullOrWhiteSpace(content))
                {
                    return new ContentResult { Content = "Not Found!", ContentEncoding = coding };
                }
                // Cached for timeOutMinutes, 2 by default.
                provider.Cache.WriteMinutes(cacheKey, content, timeOutMinutes);
            }
            return new ContentResult { Content = content, ContentEncoding = coding };
        }
        /// <summary>
        /// viewController转Html字符
        /// </summary>
        /// <param name="controller"></param>
        /// <param name="viewName"></param>
        /// <param name="model"></param>
        /// <param name="masterName"></param>
        /// <returns></returns>
        public static string RenderViewResult(Controller controller, string viewName, object model = null, string masterName = null)
        {
            // A given model replaces the controller's ViewData.Model, which stays changed after
            // the call.
            if (model != null)
                controller.ViewData.Model = model;
            try
            {
                viewName = controller.ExplainViewPath(viewName);
                using (StringWriter writer = new StringWriter())
                {
                    // Output goes to the StringWriter instead of the response, so the caller gets
                    // the HTML as a string.
                    ViewContext viewContext = new ViewContext(controller.ControllerContext, new RazorView(controller.ControllerContext, viewName, masterName, true, new[] { "cshtml" }), controller.ViewData, controller.TempData, writer);
                    viewContext.View.Render(viewContext, writer);
                    return writer.ToString();
                }
            }
            catch (System.Web.HttpException ex)
            {
                // Only HttpException is wrapped, with the view path in the message; other
                // exceptions pass through unchanged.
                throw new ExceptionEx("渲染视图在地址：'{0}' 发生错误".FormatWith(viewName), ex);
            }
        }

        /// <summary>
        /// viewController转Html字符
        /// </summary>
        /// <param name="controller"></param>
        /// <param name="viewName"></param>
        /// <param name="model"></param>
        /// <returns></returns>
        public static string RenderPartialViewResult(Controller controller, string viewName, object model = null)
        {
            if (model != null)
                controller.ViewData.Model = model;
            viewName = controller.ExplainViewPath(viewName);
            using (StringWriter writer = new StringWriter())
            {
                // Unlike RenderViewResult, the view is found through the registered view engines.
                // If none finds it, View is null and Render throws, and no exception is wrapped
                // here.
                ViewEngineResult viewResult = ViewEngines.Engines.FindPartialView(controller.ControllerContext, viewName);
                ViewContext viewContext = new ViewContext(controller.ControllerContext, viewResult.View, controller.ViewData, controller.TempData, writer);
                viewResult.View.Render(viewContext, writer);
                return writer.ToString();
            }
        }
    }
}
