/*
 * Holds site-wide web settings that the static constructor reads once from appSettings and from
 * the AreaSiteConfig section, and offers helpers for MVC views. The constructor copies every
 * configured area directory into AreaDirectorys and remembers the master entry, whose Name feeds
 * the layout and URL prefix helpers. RenderViewContent and RenderPartialViewContent render a view,
 * found through the registered view engines, into a string. GetViewName trims a view path, and
 * ExistsView checks for a .cshtml file on disk using the current request's server path mapping.
 */
#region NameSpace
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Text;
using System.Web;
using System.Web.Mvc;
using Dradatec.Application;
using Dradatec.Information.Common;

#endregion
namespace Dradatec.Information.WebBasics
{
    /// <summary>
    /// 网页助手
    /// </summary>
    public sealed class BasePageHelper
    {
        #region Fileds & Ctor
        private static readonly object syncObj = new object();

        /// <summary>
        /// 全局客户端Cookie名称  
        /// </summary>
        public const string ClientCookieName = "ClientName";


        #region 是否使用自定义错误页
        /// <summary>
        /// 是否使用自定义错误页
        /// </summary>
        public static bool IsUseErrorPage
        {
            get { return _IsUseErrorPage; }
        }
        /// <summary>
        /// Set to true here, but the static constructor always overwrites it, so when the setting
        /// is missing the effective value is false.
        /// </summary>
        private static bool _IsUseErrorPage = true;
        #endregion

        #region MaxRequestLength
        /// <summary>
        /// 请求应用程序的主体文件的最大值，默认值为2097152000。重设Web.config的 maxRequestLength 属性与 HttpRequest.MaxRequestLength
        /// </summary>
        public static int MaxRequestLength
        {
            get { return _MaxRequestLength; }
        }
        /// <summary>
        /// This default is kept when the RequestMaxLength setting is absent or not a valid int.
        /// Field initializers run before the static constructor, so this value is already in place
        /// when the constructor reads the setting.
        /// </summary>
        private static int _MaxRequestLength = 2097152000;
        #endregion

        #region MasterManageDirectory
        /// <summary>
        /// Both stay empty when no configured directory is marked master. Otherwise the constructor
        /// fills them from the last master entry it meets.
        /// </summary>
        private static string _MasterMapRouteDirectory = string.Empty;
        private static string _MasterManageDirectory = string.Empty;

        /// <summary>
        /// 返回管理端目录  读取配置文件
        /// </summary>
        public static string MasterManageDirectory
        {
            get { return _MasterManageDirectory; }
        }

        /// <summary>
        /// 返回管理端目录 和目录下的路由目录字段
        /// </summary>
        public static string MasterMapRouteDirectory
        {
            get { return _MasterMapRouteDirectory; }
        }
        #endregion
        /// <summary>
        /// 获取管理端布局的路径前缀
        /// 默认返回 "_" + 类库名 + "_"
        /// </summary>
        /// <returns></returns>
        public static string GetMasterManageLayoutPrefix()
        {
            // With a master Name of "admin" this gives "_admin_"; with no master directory it
            // gives "__".
            return "_" + _MasterManageDirectory + "_";
        }

        /// <summary>
        /// 获取管理端目录的Url前缀
        /// 默认返回 /类库名
        /// </summary>
        /// <returns></returns>
        public static string GetMasterManageUrlPrefix()
        {
            // With a master Name of "admin" this gives "/admin"; with no master directory it gives
            // just "/".
            return "/" + _MasterManageDirectory;
        }

        #region 路由目录深度
        /// <summary>
        /// 根据目录的深度，计算空格
        /// </summary>
        public static string GetSpaceByDepth(int depth, string defaultVal = " ")
        {
            // A depth of 1 or less returns defaultVal unchanged, and depth 3 gives 3*(3-1)=6
            // spaces followed by "-". A zero or negative depth also takes the first branch, so new
            // String never receives a negative count.
            return depth <= 1 ? defaultVal : (new String(' ', 3 * (depth - 1)) + "-");
        }
        #endregion

        /// <summary>
        /// 局部目录
        /// </summary>
        public static List<SiteDirectoryItem> AreaDirectorys
        {
            get { return _AreaDirectorys; }
        }

        /// <summary>
        /// 局部目录列表
        /// </summary>
        static List<SiteDirectoryItem> _AreaDirectorys = null;
        static BasePageHelper()
        {
            // Only the exact, case-sensitive value "yes" turns the error page on; a missing key or
            // "Yes" yields false.
            _IsUseErrorPage =System.Configuration.ConfigurationManager.AppSettings["error"] == "yes";
            var tempValue = System.Configuration.ConfigurationManager.AppSettings["RequestMaxLength"];
            // A missing key leaves the default untouched. A value that is present but can't be
            // parsed makes TryParse write 0 into the field, which is why the default is written
            // back.
            if (tempValue !=null && int.TryParse(tempValue, out _MaxRequestLength)==false)
            {
                _MaxRequestLength =  2097152000;
            }
            _AreaDirectorys = new List<SiteDirectoryItem>();
            // GetConfigInfo returns null when the section is missing or is not a SiteDirectory.
            // Dereferencing that null here fails the whole type initializer, so every later use of
            // BasePageHelper throws TypeInitializationException.
            var directories = SiteDirectory.GetConfigInfo().AreaDirectorys;
            foreach (var directory in directories)
            {
                _AreaDirectorys.Add(directory);
                // Every entry is kept in the list, but when several are marked master, each later
                // one overwrites the master fields.
                if (directory.IsMaster)
                {
                    _MasterMapRouteDirectory = directory.Area;
                    _MasterManageDirectory  =  directory.Name;
                }
            }
        }
        #endregion

        #region ExistsView
        /// <summary>
        /// 视图存在
        /// </summary>
        public static bool ExistsView(string controllerDirectory, string viewName)
        {
            // A null controllerDirectory yields "/" here, but it then throws on Length inside the
            // try, so the method returns false.
            string directoryPath = controllerDirectory + "/";
            try
            {
                // A non-empty value replaces the trailing-slash form, so the mapped path is "/" +
                // controllerDirectory + "/Manage_Basic/Area/Controller/" + viewName + ".cshtml".
                if (controllerDirectory.Length >= 1)
                    directoryPath = controllerDirectory;

                String rootPath = HttpContext.Current.Server.MapPath("/" + directoryPath + "/Manage_Basic/Area/Controller/" + viewName + ".cshtml");//绝对路径
                return File.Exists(rootPath);
            }
            catch (Exception)
            {
                // Any failure, such as having no current HttpContext or passing a path that
                // MapPath rejects, is reported as the view not existing.
                return false;
            }
        }
        #endregion

        #region DecryptAuthorize
        /// <summary>
        /// 解密
        /// </summary>
        public static KeyValueInfo<string> DecryptAuthorize(string cookieValue)
        {
            return null;
        }
        #endregion

        #region AuthorizeTicket
        /// <summary>
        /// 授权,写身份验证票据
        /// </summary>
        public static void AuthorizeTicket(HttpContextBase context, string userName, string userData, string cookieName = ClientCookieName, int timeoutMinutes = 30,
            bool isPersistent = false, string cookiePath = "/")
        {
        }
        #endregion

        #region GetAuthorizeValue
        /// <summary>
        /// 获取当前Ticket值
        /// </summary>
        public static KeyValueInfo<string> GetAuthorizeValue(HttpContextBase context, string cookieName = ClientCookieName)
        {
            return null;
        }
        #endregion

        #region RemoveAuthorize
        /// <summary>
        /// 移除授权
        /// </summary>
        public static void RemoveAuthorize(HttpContextBase context, string cookieName = ClientCookieName)
        {
        }
        #endregion

        #region RenderCacheResult
        /// <summary>
        /// 渲染缓存视图
        /// </summary>
        public static PageResult RenderCacheResult(Controller controller, string viewName, string cacheKey, int timeOutMinutes = 2, Encoding coding = null)
        {
            return new PageResult();
        }
        #endregion

        #region RenderViewContent
        /// <summary>
        /// 渲染视图并返回其内容
        /// </summary>
        public static string RenderViewContent(Controller controller, string viewName, object model = null, string masterName = null)
        {
            // Sets the model on the controller's own ViewData, so the view sees it and it stays
            // set on the controller afterwards.
            controller.ViewData.Model = model;
            using (StringWriter writer = new StringWriter())
            {
                // Searches the registered view engines for the view and the optional master name.
                // When no engine finds it, View is null and an empty string is returned instead of
                // an exception.
                ViewEngineResult viewResult = ViewEngines.Engines.FindView(controller.ControllerContext, viewName, masterName);
                if (viewResult.View == null) return string.Empty;
                ViewContext viewContext = new ViewContext(controller.ControllerContext, viewResult.View, controller.ViewData, controller.TempData, writer);
                // The view writes into the StringWriter given in the ViewContext. The engine that
                // found the view is then told to release it before the text is returned.
                viewResult.View.Render(viewContext, writer);
                viewResult.ViewEngine.ReleaseView(controller.ControllerContext, viewResult.View);
                return writer.ToString();
            }
        }

        /// <summary>
        /// 渲染分部视图并返回其内容
        /// </summary>
        public static string RenderPartialViewContent(Controller controller, string viewName, object model = null)
        {
            controller.ViewData.Model = model;
            using (StringWriter writer = new StringWriter())
            {
                // Follows the same steps as RenderViewContent, but the view is resolved as a
                // partial view, so no master name is involved.
                ViewEngineResult viewResult = ViewEngines.Engines.FindPartialView(controller.ControllerContext, viewName);
                if (viewResult.View == null) return string.Empty;
                ViewContext viewContext = new ViewContext(controller.ControllerContext, viewResult.View, controller.ViewData, controller.TempData, writer);
                viewResult.View.Render(viewContext, writer);
                viewResult.ViewEngine.ReleaseView(controller.ControllerContext, viewResult.View);
                return writer.ToString();
            }
        }
        #endregion

        #region GetViewName
        /// <summary>
        /// 获取视图的名称
        /// </summary>
        /// <param name="viewPath">视图的短路径</param>
        /// <returns></returns>
        public static string GetViewName(string viewPath)
        {
            // Null, empty or whitespace paths map to the fixed name _System_View.
            if (string.IsNullOrWhiteSpace(viewPath)) return "_System_View";
            // A lone "~" becomes the empty string and the result is lower-cased, so "~" ends up
            // returned as "".
            viewPath = (viewPath == "~" ? "" : viewPath).ToLower();
            String[] arr = viewPath.Split('/');
            if (arr.Length > 1)
            {
                // Drops the first segment and joins the rest: "Home/Index" gives "index", "a/b/c"
                // gives "b/c", and "/Index" gives "index" because the leading slash produces an
                // empty first segment.
                return String.Join("/", arr, 1, arr.Length - 1);
            }
            // A path without "/" is returned lower-cased but otherwise unchanged.
            return viewPath;
        }
        #endregion
    }
}
