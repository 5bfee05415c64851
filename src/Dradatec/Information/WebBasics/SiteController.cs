/*
 * Serves as the anonymous base controller for the public site. The route context properties read
 * RouteData on each access, OnActionExecuting sends the root Home/Index to Site/Index, and Index
 * and Cache render views through BasePageHelper's output cache, keyed by the view path unless a
 * key is given. OnException marks every exception handled and answers with an error page, the
 * Error partial, or a redirect to Account/AccessDenied for authentication and data-access denials.
 */
using System;
using System.Web;
using System.Web.Caching;
using Dradatec.Information.Common;
using Dradatec.Security.SecurityCore;
using System.Web.Mvc;
using Dradatec.Information.CoreBizs;
using Dradatec.Application;

namespace Dradatec.Information.WebBasics
{
    /// <summary>
    /// 系统站点下基控制器
    /// </summary>
    [AllowAnonymous]
    public abstract class SiteController : Controller
    {
        static readonly object lockHtmlObj = new object();
        static bool _IsHaveCacheDependency = false;
        static String _CacheDependencyPath = null;
        /// <summary>
        /// 当前IP允许访问站点端的项目ID
        /// </summary>
        protected int CurrentProjectID { get { return _ProjectID; } set { _ProjectID=value; } }

        #region 控制器上下文相关属性
        /// <summary>
        /// 当前执行的方法
        /// </summary>
        protected string ActionName{get{ return ControllerContext.RouteData.Values["action"] as string;}}
        /// <summary>
        /// 控制器名称
        /// </summary>
        protected string ControllerName {get { return ControllerContext.RouteData.Values["controller"] as string; }}
        /// <summary>
        /// 视图区域
        /// </summary>
        protected string AreaName { get { return ControllerContext.RouteData.DataTokens["area"] as string; } }
        /// <summary>
        /// Http请求类型
        /// </summary>
        protected string HttpMethod { get { return Request.HttpMethod; } }
        /// <summary>
        /// 当前视图文件的短路径
        /// </summary>
        protected string ViewPath { get { return (HttpContext != null && HttpContext.Request.CurrentExecutionFilePath != null) 
          ? (HttpContext.Request.CurrentExecutionFilePath.LastIndexOf(".") >= 0
              ? HttpContext.Request.CurrentExecutionFilePath.Remove(HttpContext.Request.CurrentExecutionFilePath.LastIndexOf("."))
              : HttpContext.Request.CurrentExecutionFilePath) : null; } }
        #endregion

        /// <summary>
        /// 控制器方法的返回值类型
        /// </summary>
        protected ReturnType ActionReturnType { get; set; }

        /// <summary>
        /// 当前访问的IP所对应的项目ID
        /// </summary>
        int _ProjectID;

        protected void SetCrossDomain()
        {
        }

        #region 重写OnException
        /// <summary>
        /// 重写OnException
        /// </summary>
        protected override void OnException(ExceptionContext filterContext)
        {
            // A null exception is replaced so the type test has an object to work on.
            var exp = filterContext.Exception ?? new Exception();
            if (exp is GoToErrorPageException)
            {
                String msg = !string.IsNullOrWhiteSpace(exp.Message) ? exp.Message : exp.GetExceptionMessage();
                //访问自定义错误页
                filterContext.Result = Error(msg, "");
                filterContext.ExceptionHandled = true;
            }
            else if (filterContext.Exception != null && filterContext.Exception is BizException)
            {
                // Status 200 with the Error partial as body, so the business message reaches the
                // page as normal content.
                filterContext.HttpContext.Response.StatusCode = 200;
                filterContext.ExceptionHandled = true;
                filterContext.Result = GetErrorResult(filterContext.Exception.GetExceptionMessage(-1));
            }
            else if (filterContext.Exception != null && (filterContext.Exception is BaseAuthenticationException
                 || filterContext.Exception is Dradatec.Common.AccessDeniedDataResourceException ))
            {
                filterContext.HttpContext.Response.StatusCode = 200;
                filterContext.ExceptionHandled = true;
                filterContext.Result = GetErrorResult(filterContext.Exception.GetExceptionMessage(-1) + ",您访问的页面正在跳转...");
                // This replaces the error partial assigned just above, so the response is a
                // redirect to Account/AccessDenied and the message is not shown.
                filterContext.Result = RedirectToAction("AccessDenied", "Account");//重定向至无权限页面,共享型Action
            }
            else
            {
                // For Ajax the base handler runs first; because Ajax is not View, the else branch
                // below then marks the exception handled and returns the Error partial as well.
                if (ActionReturnType == ReturnType.Ajax)
                {
                    base.OnException(filterContext);
                }
                //如果希望获取错误异常得JSON消息串实现客户端操作
                if (ActionReturnType == ReturnType.View)
                {
                    // Only the Message of this OperationContextResult reaches the response,
                    // rendered through the Error partial rather than as JSON.
                    OperationContextResult result = new OperationContextResult();
                    result.Message = filterContext.Exception.GetExceptionMessage();
                    result.Status = Status.Error;
                    result.Title = "系统错误";
                    filterContext.ExceptionHandled = true;
                    filterContext.Result = GetErrorResult(result.Message);
                }
                else
                {
                    // Any return type other than View also gets the Error partial, so every
                    // exception leaves this method handled.
                    filterContext.ExceptionHandled = true;
                    filterContext.Result = GetErrorResult(filterContext.Exception.GetExceptionMessage());
                }
            }
        }

        /// <summary>
        /// 获取错误的重定向ActionResult
        /// </summary>
        protected ActionResult GetErrorResult(string message, string title = null)
        {
            // Always the plain Error partial, without the Errors folder lookup that the Error
            // action makes.
            return  PartialView("Error", new
            {
                msg = message,
                title = title,
            });

        }

        #endregion

        #region 重写OnActionExecuting
        /// <summary>
        /// 重写OnActionExecuting
        /// </summary>
        /// <param name="filterContext"></param>
        protected override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            // Only a request for Home/Index outside any area is redirected to Site/Index, and
            // setting Result skips that action; all other requests run unchanged.
            if (AreaName == null && ControllerName=="Home" && ActionName=="Index")
            {
                filterContext.Result =RedirectToAction("Index", "Site");
                return;
            }
        }

        #endregion

        #region ActionResult

        /// <summary>
        /// 返回某视图页面
        /// </summary>
        protected ActionResult Index(string viewName, string cacheKey)
        {
            // Same as Cache with its 60-minute default.
            return Cache(viewName, cacheKey);
        }

        /// <summary>
        /// 返回某视图页面并输出缓存
        /// </summary>
        protected ActionResult Cache(string viewName, string cacheKey, int timeOutMinutes = 60)
        {
            // A null cacheKey falls back to ViewPath, e.g. /Site/About.html gives /Site/About, so
            // requests for the same path share one cached render.
            return BasePageHelper.RenderCacheResult(this, viewName, cacheKey ?? ViewPath, timeOutMinutes);
        }

        #endregion

        #region 错误页
        /// <summary>
        /// 显示错误页
        /// </summary>
        /// <param name="msg">错误消息</param>
        /// <returns></returns>
        [AllowAnonymous]
        public ActionResult Error(string msg, string title = "")
        {
            // Public anonymous action that OnException also uses; it renders Errors/Error when
            // BasePageHelper reports that view exists, otherwise Error.
            return PartialView(BasePageHelper.ExistsView("Errors", "Error") ? "Errors/Error" : "Error", new
            {
                msg = msg,
                title = title,
                useTempMessage = false,
            });
        }
        #endregion
    }
}
