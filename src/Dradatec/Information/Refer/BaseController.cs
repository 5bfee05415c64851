/*
 * Base controller for signed-in pages. Before each action it resolves the user, records them as
 * online and checks page rights, then gathers request parameters and fills shared ViewBag values.
 * MVC calls OnAuthorization first. That method reads the route names and HTTP method into private
 * fields, which read-only properties expose, sets CurrentUser and can end the request by setting
 * filterContext.Result, to a JSON error for ajax calls or to a redirect otherwise. On an unhandled
 * exception, OnException writes an error row through WriteDbLogInfo and may replace the result with GetErrorResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Dradatec.Information.Common;
using Dradatec.Information.Config;
using Dradatec.Information.Modules;
using Dradatec.Information.Repository;
using Dradatec.Information.Init;

namespace Dradatec.Information.Refer
{
    /// <summary>
    /// 基类Controller
    /// </summary>
    public partial class BaseController: Controller
    {
        #region 变量
        /// <summary>
        /// 方法名
        /// </summary>
        private string actionName;
        /// <summary>
        /// 控制器名
        /// </summary>
        private string controllerName;
        /// <summary>
        /// 区域名
        /// </summary>
        private string areaName;
        /// <summary>
        /// http请求方式
        /// </summary>
        private string httpMethod;
        /// <summary>
        /// 页大小
        /// </summary>
        private int pageSize = 20;
        /// <summary>
        ///  控制器处理返回类型，默认返回 View 或 PartialView
        /// </summary>
        private ReturnType returnType = ReturnType.View;
        #endregion
        #region 属性
        /// <summary>
        /// 方法名
        /// </summary>       
        protected string ActionName
        {
            // Read from route data in OnAuthorization; "Index" when the route has no action value.
            get { return actionName; }
        }
        /// <summary>
        /// 控制器名
        /// </summary>      
        protected string ControllerName
        {
            // Read from route data in OnAuthorization; "Index" when the route has no controller
            // value.
            get { return controllerName; }
        }
        /// <summary>
        /// 区域名
        /// </summary>       
        protected string AreaName
        {
            // Read from the route's DataTokens rather than its Values; an empty string when the
            // route has no area.
            get { return areaName; }
        }
        /// <summary>
        /// http请求方式
        /// </summary>    
        protected string HttpMethod
        {
            // Lower-cased request type such as "get" or "post", set in OnAuthorization before the
            // rights check.
            get { return httpMethod; }
        }
        /// <summary>
        /// 当前URL
        /// </summary>   
        protected string CurrentURL
        {
            get
            {
                // Returns an empty string rather than null, so callers can concatenate or compare
                // without a null check.
                if (Request == null || Request.RawUrl == null) { return string.Empty; }
                return Request.RawUrl;
            }
        }
        /// <summary>
        /// 分页大小
        /// </summary>  
        protected int PageSize
        {
            // Fixed at 20; there is no setter, so subclasses can only read it.
            get { return pageSize; }
        }
        private bool IsUseErrorPage { get; set; }
        /// <summary>
        /// 临时消息
        /// </summary>   
        protected object TempMssage
        {
            // Kept in TempData, so a value set here survives into the next request, for example
            // after a redirect, and is dropped once read there.
            get
            {
                if (TempData.ContainsKey("TempMssage"))
                {
                    return TempData["TempMssage"];
                }
                return null;
            }
            set
            {
                TempData["TempMssage"] = value;
            }
        }
        /// <summary>
        /// 控制器处理返回类型，默认返回 View 或 PartialView
        /// </summary>
        protected ReturnType ActionReturnType
        {
            get { return returnType; }
            // OnAuthorization sets this to Json when an ajax request fails login or rights,
            // marking that a JSON error result was chosen.
            set { returnType = value; }
        }
        /// <summary>
        /// 当前登录用户
        /// </summary>
        protected MisUser CurrentUser { get; private set; }

        #endregion

        /// <summary>
        /// 写数据库日志
        /// </summary>
        /// <param name="logType">日志类型:操作日志，错误日志</param>
        /// <param name="logInfo">日志信息</param>
        protected void WriteDbLogInfo(string logType, string logInfo)
        {
            // Operator name and ID come from sGlobal and the client address from WebHelper, so the
            // row records who was acting when the call was made.
            MisLogger log = new MisLogger()
            {
                LogDate = DateTime.Now,
                LogOP = sGlobal.opName,
                LogOpID = sGlobal.opID,
                LogType = logType,
                LogInfo = logInfo,
                LogIP = WebHelper.GetIP()
            };
            // A new repository is made on each call, and Add followed by SaveChange stores this
            // one row at once; if either throws, the exception reaches the caller.
            MisLoggerRepository repository = new MisLoggerRepository(ConfigHelper.GetDefaultDbKey());
            repository.Add(log);
            repository.SaveChange();
        }
        /// <summary>
        /// 设置跨域请求
        /// </summary>
        protected void SetCrossDomain()
        {
            // 跨域ajax 设置
            SystemConfig sys_config = ConfigHelper.GetSystemConfig();
            // Headers are added only when the config exists and the request's domain passes
            // CheckDomain against the CrossDomain setting; otherwise nothing is written.
            if (sys_config != null && WebHelper.CheckDomain(WebHelper.GetDomain(), sys_config.CrossDomain))
            {
                // Allows any origin, POST only, and the x-requested-with header that MVC's
                // IsAjaxRequest looks for.
                Response.AppendHeader("Access-Control-Allow-Origin", "*");
                Response.AppendHeader("Access-Control-Allow-Methods", "POST");
                Response.AppendHeader("Access-Control-Allow-Headers", "x-requested-with");
            }
        }
        /// <summary>
        /// 发生异常时拦截操作
        /// </summary>
        /// <param name="filterContext"></param>
        protected override void OnException(ExceptionContext filterContext)
        {
            base.OnException(filterContext);
            // Cross-domain headers are set before the handled check, so a cross-domain caller gets
            // them even when the error was already handled elsewhere.
            SetCrossDomain();
            // Once another filter has handled the exception, no log row is written and the result
            // is left alone. Otherwise, a failure while writing the log is swallowed by the empty
            // catch below, so it cannot replace the original exception.
            if (filterContext.ExceptionHandled)
            { return; }
            // 记录日志
            try { WriteDbLogInfo("错误", filterContext.Exception.GetInnerException().Message); }
            catch { }
            // 错误显示处理
            if (IsUseErrorPage)
            {
                // Marking the exception handled stops ASP.NET's own error handling, and clearing
                // the response drops any partial output, so only the JSON error is sent.
                filterContext.ExceptionHandled = true;
                filterContext.HttpContext.Response.Clear();
                filterContext.Result = GetErrorResult(filterContext.Exception.GetInnerException().Message);
            }
        }
        /// <summary>
        /// 获取错误结果
        /// </summary>
        /// <param name="message">错误消息</param>
        /// <param name="title">错误标题</param>
        /// <param name="isRedirectToLogin">是否重新登录</param>
        /// <returns></returns>
        protected ActionResult GetErrorResult(string message, string title = null, bool isRedirectToLogin = false)
        {
            // The message goes both into TempData, for a page shown on the next request, and into
            // the JSON body; IsRedirectToLogin is carried in both.
            TempMssage = new { Mssage = message, IsRedirectToLogin = isRedirectToLogin };
            SetCrossDomain();
            JsonResult jsr = new JsonResult();
            // Ajax GET requests get the same JSON.
            jsr.JsonRequestBehavior = JsonRequestBehavior.AllowGet;
            jsr.Data = new { IsRedirectToLogin = isRedirectToLogin, Success = false, Message = message, Title = title };
            return jsr;
        }
        /// <summary>
        /// 执行拦截操作，扩展用户权限验证之前的操作请重写此方法
        /// </summary>
        /// <param name="filterContext"></param>
        protected virtual void OnActionExecutingExtend(ActionExecutingContext filterContext)
        {
        }
        /// <summary>
        /// 获取授权方法的子项目名称
        /// </summary>
        /// <returns></returns>
        protected virtual string GetAuthProjectName()
        {
            // Area name passed to the rights check; subclasses override it to check rights under
            // another area.
            return "basic";
        }
        /// <summary>
        /// OAuth验证
        /// </summary>
        /// <param name="filterContext"></param>
        protected override void OnAuthorization(AuthorizationContext filterContext)
        {
            // Child actions skip every check, because they run inside a parent request that has
            // already passed through here.
            if (MvcHelper.IsChildAction(filterContext))
            {
                return;
            }
            // The rights check below needs the route names and HTTP method.
            this.actionName = RouteData.Values["action"] == null ? "Index" : RouteData.Values["action"].ToString();
            this.controllerName = RouteData.Values["controller"] == null ? "Index" : RouteData.Values["controller"].ToString();
            this.httpMethod = filterContext.HttpContext.Request.RequestType.ToLower();
            // AllowAnonymous on either the action or its controller, inherited attributes
            // included, skips login, online tracking and the rights check.
            if (!filterContext.ActionDescriptor.IsDefined(typeof(AllowAnonymousAttribute), true) &&
                !filterContext.ActionDescriptor.ControllerDescriptor.IsDefined(typeof(AllowAnonymousAttribute), true))
            {
                UserCertificate userCert = null;
                // The certificate from sGlobal is tried first; AuthenticateConfig.AuthenticateUser
                // is called only when that gives none, or a UserID of zero or less.
                if (sGlobal.info != null)
                {
                    userCert = sGlobal.info.Value;
                }
                if (userCert == null || userCert.UserID <= 0)
                {
                    userCert = AuthenticateConfig.AuthenticateUser();
                }
                // The user record comes from CacheHelper.GetUser, which falls back to the
                // database, so an ID with no user row yields null and fails the check below.
                CurrentUser = userCert == null ? null : CacheHelper.GetUser(userCert.UserID);
                // Setting filterContext.Result stops MVC from running the action. Ajax calls get a
                // JSON error with IsRedirectToLogin true; other requests are redirected to the
                // address from WebHelper.GotoNoRight.
                if (userCert == null || userCert.UserID <= 0 || CurrentUser == null)
                {
                    if (filterContext.HttpContext.Request.IsAjaxRequest())
                    {
                        this.ActionReturnType = ReturnType.Json;
                        filterContext.Result = GetErrorResult("用户身份验证失败", "提示", true);
                    }
                    else
                    {
                        filterContext.Result = new RedirectResult(WebHelper.GotoNoRight());
                    }
                    return;
                }
                else
                {
                    // Reached only with a valid certificate and a loaded user record.
                    AuthenticateConfig.CreateUser(userCert, CurrentUser);
                }
                // 验证当前用户是否在线
                MisUserOnline online = new MisUserOnline()
                {
                    BrowserInfo = WebHelper.GetBrowser(),
                    DatLastTime = DateTime.Now,
                    OSInfo = WebHelper.GetOSInfo(),
                    UserID = userCert.UserID,
                    LoginIp = WebHelper.GetIP()
                };
                // Every authorized, non-child request saves an online record with the current
                // time, browser, OS and IP.
                provider.SaveUserOnline(online);
                // 验证当前用户权限
                string area = GetAuthProjectName();
                // The lookup goes through CacheHelper's per-user rights cache, for the current
                // project.
                if (!PageHelper.HasRights(CurrentUser.ID, GetProjectID(), area, this.controllerName, this.actionName, this.httpMethod))
                {
                    if (filterContext.HttpContext.Request.IsAjaxRequest())
                    {
                        this.ActionReturnType = ReturnType.Json;
                        // The message names the denied path as area/controller/action, leaving out
                        // the area part when it is empty.
                        filterContext.Result = GetErrorResult("当前用户无以下权限:" + (string.IsNullOrEmpty(area) ? "" : area + "/") + this.controllerName + "/" + this.actionName, "温馨提示");
                    }
                    else
                    {
                        filterContext.Result = new RedirectResult(WebHelper.GotoNoRight(area + this.controllerName + "/" + this.actionName));
                    }
                    return;
                }
            }
        }
        /// <summary>
        /// 拦截方法
        /// </summary>
        /// <param name="filterContext"></param>
        protected override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            // 调用拦截逻辑
            OnActionExecutingExtend(filterContext);
            // 必须添加
            if (MvcHelper.IsChildAction(filterContext))
            {
                // Returns before parameter handling and ViewBag setup, but only after
                // OnActionExecutingExtend has run, so that hook also sees child actions.
                return;
            }
            // 获取Get,Post请求参数到字典
            this.httpMethod = filterContext.HttpContext.Request.RequestType.ToLower();
            Dictionary<string, object> dicParam = new Dictionary<string, object>();
            // POST takes the already-bound action parameters; any other method copies the raw
            // query string, whose values are strings.
            if (this.httpMethod == "post")
            {
                foreach (var item in filterContext.ActionParameters)
                {
                    dicParam.Add(item.Key, item.Value);
                }
            }
            else
            {
                foreach (var item in filterContext.HttpContext.Request.QueryString.AllKeys)
                {
                    dicParam.Add(item, filterContext.HttpContext.Request.QueryString[item]);
                }
            }
            // 如果 PageIndex == 0  把 PageIndex 设为1
            if (dicParam != null && dicParam.Contains(sGlobal.pageIndex, 0))
            {
                // When the page-index entry matches 0, it becomes 1. Every entry is then written
                // into ActionParameters before base.OnActionExecuting runs, so the action receives
                // the changed value.
                dicParam[sGlobal.pageIndex] = 1;
                // 把 dicParam 的值写回action参数中
                foreach (var item in dicParam)
                {
                    filterContext.ActionParameters[item.Key] = item.Value;
                }
            }
            base.OnActionExecuting(filterContext);
            // 获取 action and controller
            this.actionName = RouteData.Values["action"] == null ? "Index" : RouteData.Values["action"].ToString();
            this.controllerName = RouteData.Values["controller"] == null ? "Index" : RouteData.Values["controller"].ToString();
            this.areaName = RouteData.DataTokens["area"] == null ? System.String.Empty : RouteData.DataTokens["area"].ToString();
            ViewBag.Title = "";
            ViewBag.NoticeTitle = "";
            // CurrentUser was set in OnAuthorization, which MVC runs earlier; on anonymous actions
            // it is null and the greeting has no name.
            ViewBag.NoticeContent = "尊敬的" + (CurrentUser == null ? "" : CurrentUser.UserName) + ",欢迎使用MVC开发平台!";
            ViewBag.Paging = "AjaxPagerControl";
        }
        /// <summary>
        /// 获取当前项目对应ID,具体由业务逻辑确定
        /// </summary>
        /// <returns></returns>
        protected int GetProjectID()
        {
            // The current project, so HasRights reads the rights pages of this project.
            return CurrentProject;
        }
    }
}
