/*
 * Serves as the base for admin controllers: it holds request context properties and a
 * super-manager flag, and turns exceptions from actions into responses. OnException chooses by
 * exception type: error-page and business exceptions render an error partial, authentication
 * failures render the authentication-failure partial, and any other exception is handled according
 * to ActionReturnType, with Ajax actions getting a JSON OperationContextResult. BaseRedirectResult
 * either redirects the browser or rewrites the path and runs the MVC handler inside the same
 * request. ConfigController reads, edits and saves the platform's BaseConfig and lets subclasses
 * substitute their own config through GetInheritConfig.
 */
using System;
using System.Web;
using System.Web.Mvc;
using Dradatec.Application;
using Dradatec.Security.SecurityCore;
using Dradatec;
using Dradatec.Information.Common;

namespace Dradatec.Information.WebBasics
{
    /// <summary>
    /// 管理系统的基类
    /// </summary>
    public abstract partial class BaseController : Controller
    {
        int _ProjectID;
        /// <summary>
        /// 当前IP允许访问管理端的项目ID
        /// </summary>
        protected int CurrentProjectID { get { return _ProjectID; } set { _ProjectID=value; } }

        #region 控制器上下文相关属性
        /// <summary>
        /// 当前执行的方法
        /// </summary>
        protected string ActionName{get;private set;}
        /// <summary>
        /// 控制器名称
        /// </summary>
        protected string ControllerName{get;private set;}
        /// <summary>
        /// 视图区域
        /// </summary>
        protected string AreaName{get;private set;}
        /// <summary>
        /// Http请求类型
        /// </summary>
        protected string HttpMethod { get; private set; }
        /// <summary>
        /// 当前视图文件的短路径
        /// </summary>
        protected string ViewPath { get; private set; }
        /// <summary>
        /// 当前请求的URL
        /// </summary>
        protected string CurrentURL { get; private set; }
        /// <summary>
        /// 每次加载数据的条数
        /// </summary>
        protected int PageSize { get; private set; }
        /// <summary>
        /// 临时存储用户输入的信息
        /// </summary>
        protected object TempMssage { get; set; }
        #endregion

        /// <summary>
        /// 控制器方法的返回值类型
        /// </summary>
        protected ReturnType ActionReturnType { get; set; }

        /// <summary>
        /// 是否是超级管理员组的用户
        /// </summary>
        int _IsSuperManager=-1;
        /// <summary>
        /// The field starts at -1 and only SetAuthVerify sets it to 1, so this reads false until
        /// that method has run on the current controller instance.
        /// </summary>
        protected bool IsSuperManager { get { return _IsSuperManager==1; } }

        protected void SetAuthVerify()
        {
            _IsSuperManager = 1;
        }

        protected void SetCrossDomain()
        {
        }

        #region 重写OnException
        /// <summary>
        /// 重写OnException
        /// </summary>
        protected override void OnException(ExceptionContext filterContext)
        {
            // A null exception is replaced so the type test has an object to work on; the later
            // branches still read filterContext.Exception directly.
            var exp = filterContext.Exception ?? new Exception();
            if (exp is GoToErrorPageException)
            {
                // Prefers the exception's own message and falls back to GetExceptionMessage only
                // when that message is blank.
                String msg = !string.IsNullOrWhiteSpace(exp.Message) ? exp.Message : exp.GetExceptionMessage();
                //访问自定义错误页
                filterContext.Result = GetErrorResult(msg);
                // Marking the exception handled stops ASP.NET from passing it on once the error
                // partial is set as the result.
                filterContext.ExceptionHandled = true;
            }
            else if (filterContext.Exception != null && filterContext.Exception is BizException)
            {
                // Status 200 lets the client take the error partial as an ordinary response body.
                filterContext.HttpContext.Response.StatusCode = 200;
                filterContext.ExceptionHandled = true;
                filterContext.Result = GetErrorResult(filterContext.Exception.GetExceptionMessage(-1));
            }
            else if (filterContext.Exception != null && filterContext.Exception is BaseAuthenticationException)
            {
                filterContext.HttpContext.Response.StatusCode = 200;
                filterContext.ExceptionHandled = true;
                // The third argument true selects the AuthenticationFailure view; CurrentUser
                // throws this exception type when no user can be authenticated.
                filterContext.Result = GetErrorResult(
                    filterContext.Exception.GetExceptionMessage(-1), 
                    null, 
                    true);
            }
            else
            {
                // Other exceptions depend on ActionReturnType: View runs the base handler first,
                // every case then gets the Error header and status 200, and only Ajax is turned
                // into JSON and marked handled here.
                if (ActionReturnType == ReturnType.View)
                {
                    base.OnException(filterContext);
                }
                // The Error: 1 header marks the response as a failure even though the status code
                // is 200.
                filterContext.HttpContext.Response.AddHeader("Error", "1");
                filterContext.HttpContext.Response.StatusCode = 200;
                //如果希望获取错误异常得JSON消息串实现客户端操作
                if (ActionReturnType == ReturnType.Ajax)
                {
                    // The JSON body carries Status.Error, a fixed title and the
                    // GetExceptionMessage text; OnResultExecuting lets it reach GET requests as
                    // well.
                    OperationContextResult result = new OperationContextResult();
                    result.Message = filterContext.Exception.GetExceptionMessage();
                    result.Status = Status.Error;
                    result.Title = "系统错误";
                    filterContext.ExceptionHandled = true;
                    filterContext.Result = Json(result);
                }
                else
                {
                    base.OnException(filterContext);
                }
            }
        }

        /// <summary>
        /// 获取错误的重定向ActionResult
        /// </summary>
        protected ActionResult GetErrorResult(
            string message, 
            string title = null, 
            bool isRedirectToLogin = false)
        {
            // Example: isRedirectToLogin true gives Errors/AuthenticationFailure when
            // BasePageHelper finds that view, otherwise the plain Error partial; false gives
            // Errors/Error or Error.
            String viewName="Error";
            if (isRedirectToLogin) viewName = "AuthenticationFailure";
            
            // The model is an anonymous object with msg, title and useTempMessage set to false.
            return PartialView(BasePageHelper.ExistsView("Errors", viewName) ? "Errors/" + viewName : "Error", new
            {
                msg = message,
                title = title,
                useTempMessage = false,
            });
        }

        
        #endregion

        #region 重写OnActionExecuting
        /// <summary>
        /// 重写OnActionExecuting
        /// </summary>
        /// <param name="filterContext"></param>
        protected virtual void OnActionExecutingExtend(ActionExecutingContext filterContext) { }
        /// <summary>
        /// Only OnActionExecutingExtend runs here, so subclasses add pre-action work by overriding
        /// that hook.
        /// </summary>
        protected override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            OnActionExecutingExtend(filterContext);
        }

        /// <summary>
        /// 获取当前请求客户端对应的默认项目ID
        /// </summary>
        protected int GetClientProjectID()
        {
            return 0;
        }
        #endregion
    }


    
    /// <summary>
    /// 跳转URL的HTTP状态码为200 (使用 Response.Redirect 来跳转URL 所返回的状态码是 302)
    /// </summary>
    public class BaseRedirectResult : ActionResult
    {

        /// <summary>
        /// 跳转的URL
        /// </summary>
        public string Url { get; set; }


        /// <summary>
        /// 执行跳转结果
        /// </summary>
        /// <param name="context"> 控制器上下文 </param>
        public override void ExecuteResult(ControllerContext context)
        {
            // A null context and a blank Url both throw ArgumentNullException before anything is
            // written to the response.
            if (context == null)
            {
                throw new ArgumentNullException("result");
            }
            if (string.IsNullOrWhiteSpace(Url))
            {
                throw new ArgumentNullException("Url不能为空");
            }
            // A Url starting with / or http, which also covers https, goes to the browser through
            // Response.Redirect; anything else, such as Home/Index, is served inside the current
            // request.
            if (Url.StartsWith("/")
                || Url.StartsWith("http"))
            {
                context.RequestContext.HttpContext.Response.Redirect(Url);
            }
            else
            {
                // RewritePath changes the path of the current request without changing the
                // client's address, and MvcHttpHandler then routes and executes it, so the target
                // action writes into this response.
                context.RequestContext.HttpContext.RewritePath(Url, false);
                IHttpHandler hander = new MvcHttpHandler();
                hander.ProcessRequest(System.Web.HttpContext.Current);
            }
        }


        /// <summary>
        /// 带URL的跳转结果对象
        /// </summary>
        /// <param name="url">跳转的URL</param>
        public BaseRedirectResult(string url) { this.Url = url; }
    }

    /// <summary>
    /// 配置控制器
    /// </summary>
    public class ConfigController : BaseController
    {
        #region 属性
        /// <summary>
        /// 视图名
        /// </summary>
        public string ViewName { get { return _ViewName; } set { _ViewName = value; } }
        /// <summary>
        /// Default view for Index; it can be changed through ViewName.
        /// </summary>
        private string _ViewName = "Config";
        #endregion

        #region 字段
        /// <summary>
        /// 管理平台设置服务对象
        /// </summary>
        protected Dradatec.Information.Services.MisSettingService service = new Dradatec.Information.Services.MisSettingService();

        /// <summary>
        /// 当前登录的账号
        /// </summary>
        protected string Account { get { return Dradatec.Application.WebBasics.UserContext.IsLogin ? Dradatec.Application.WebBasics.UserContext.Identity().Account() : null; } }
        #endregion

        #region 方法
        /// <summary>
        /// Returning null makes every action here use the settings from CoreBizs.MisSettingService;
        /// a non-null result replaces them in Index, Modify and Custom.
        /// </summary>
        public virtual BaseConfig GetInheritConfig() { return null; }
        public virtual void SetInheritConfig() { }
        #region 视图方法
        /// <summary>
        /// 模板管理页
        /// </summary>
        public virtual ActionResult Index(ConfigViewInfo cfgInfo)
        {
            // GetInheritConfig is evaluated twice, once for the test and once for the value, so an
            // override that builds a new object on each call yields the second one.
            BaseConfig cfg = GetInheritConfig() == null ? Dradatec.Information.CoreBizs.MisSettingService.GetConfigInfo() : GetInheritConfig();
            // A null cfgInfo, as Custom passes, only renders the current settings; otherwise each
            // non-blank field overwrites cfg and adds one line to the message.
            if (cfgInfo != null)
            {
                var sb = new System.Text.StringBuilder();
                if (!string.IsNullOrWhiteSpace(cfgInfo.ExtendFileNamePrefix))
                {
                    cfg.ExtendFileNamePrefix = cfgInfo.ExtendFileNamePrefix;
                    // Message lines are the new value with a >= prefix, except the suffix, which
                    // uses <=: prefix a and suffix b give >=a and <=b on two lines.
                    sb.AppendLine(">=" + cfgInfo.ExtendFileNamePrefix);
                }
                if (!string.IsNullOrWhiteSpace(cfgInfo.ExtendFileNameSuffix))
                {
                    cfg.ExtendFileNameSuffix = cfgInfo.ExtendFileNameSuffix;
                    sb.AppendLine("<=" + cfgInfo.ExtendFileNameSuffix);
                }
                if (!string.IsNullOrWhiteSpace(cfgInfo.ExtendFileNamePostfix))
                {
                    cfg.ExtendFileNamePostfix = cfgInfo.ExtendFileNamePostfix;
                    sb.AppendLine(">=" + cfgInfo.ExtendFileNamePostfix);
                }
                if (!string.IsNullOrWhiteSpace(cfgInfo.ExtendFileNameInfix))
                {
                    cfg.ExtendFileNameInfix = cfgInfo.ExtendFileNameInfix;
                    sb.AppendLine(">=" + cfgInfo.ExtendFileNameInfix);
                }
                if (!string.IsNullOrWhiteSpace(cfgInfo.ExtendFileNameMiddlefix))
                {
                    cfg.ExtendFileNameMiddlefix = cfgInfo.ExtendFileNameMiddlefix;
                    sb.AppendLine(">=" + cfgInfo.ExtendFileNameMiddlefix);
                }
                if (!string.IsNullOrWhiteSpace(cfgInfo.PathField1))
                {
                    cfg.PathField1 = cfgInfo.PathField1;
                    sb.AppendLine(">=" + cfgInfo.PathField1);
                }
                if (!string.IsNullOrWhiteSpace(cfgInfo.PathField2))
                {
                    cfg.PathField2 = cfgInfo.PathField2;
                    sb.AppendLine(">=" + cfgInfo.PathField2);
                }
                if (!string.IsNullOrWhiteSpace(cfgInfo.PathField3))
                {
                    cfg.PathField3 = cfgInfo.PathField3;
                    sb.AppendLine(">=" + cfgInfo.PathField3);
                }
                // Saving happens whenever cfgInfo is not null, even when every field was blank and
                // nothing changed.
                Dradatec.Information.CoreBizs.MisSettingService.UpdateConfigInfo(cfg);
                ViewBag.Message = sb.ToString();
            }

            return View(ViewName, cfg);
        }

        /// <summary>
        /// 修改模板参数
        /// </summary>
        /// <param name="cfg">设置模型</param>
        /// <returns>JSON对象数据</returns>
        [HttpPost]
        public virtual JsonResult Modify(Dradatec.Information.Entitys.MisSettingEntity cfg)
        {
            // With no inherited config, ParentID 0 loads settings with argument 1 and any other
            // ParentID with 0; the posted entity then takes that record's ID, so any posted ID is
            // overwritten.
            BaseConfig c = GetInheritConfig() == null ? Dradatec.Information.CoreBizs.MisSettingService.GetConfigInfo(cfg.ParentID==0 ? 1:0) : GetInheritConfig();
            cfg.ID = c.ID;
            // OperationTime is stamped with the server's local time.
            cfg.OperationTime = DateTime.Now;
            return new JsonResult { Data = service.Modify(cfg) };
        }

        /// <summary>
        /// 自定义任务项目
        /// </summary>
        /// <param name="cfg">设置模型</param>
        /// <returns></returns>
        public virtual ActionResult Custom(Dradatec.Information.Entitys.MisSettingEntity cfg)
        {
            // With no inherited config, ParentID 0 picks EntityGlobal and any other value picks
            // EntityDefault; a null ExtendConfigDescription is shown as empty text.
            BaseConfig c = GetInheritConfig() == null ? (cfg.ParentID == 0 ? Dradatec.Information.CoreBizs.MisSettingService.EntityGlobal : Dradatec.Information.CoreBizs.MisSettingService.EntityDefault) : GetInheritConfig();
            ViewBag.ExtendConfigDescription = c.ExtendConfigDescription ?? "";
            // The custom task runs only when IsCustomProcess is set, and the completion message
            // below is replaced when it is not.
            if (c.IsCustomProcess)
                service.CustomConfigInfo(cfg.OperatorID);
            ViewBag.Message = "自定义任务项目执行完成";
            if (!c.IsCustomProcess)
                ViewBag.Message = "您没有启动参数自定义任务";

            // Index(null) renders the settings without saving them and leaves ViewBag.Message
            // untouched, so the message set here is the one shown.
            return Index(null);
        }
        #endregion
        #endregion
    }
}
