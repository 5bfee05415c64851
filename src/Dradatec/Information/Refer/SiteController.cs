/*
 * Base for public pages. AllowAnonymous is set on the class, and it derives from Controller rather
 * than BaseController, so no login, rights check, online record or error logging runs. It only
 * fills the shared ViewBag values before each action, and offers a JSON error result and an Error
 * view.
 */
using System.Web;
using System.Web.Mvc;

namespace Dradatec.Information.Refer
{
    [AllowAnonymous]
    public class SiteController : Controller
    {
        /// <summary>
        /// 页面渲染
        /// </summary>
        protected ReturnType ActionReturnType
        {
            get; set;
        }
        protected void SetCrossDomain()
        {
        }
        /// <summary>
        /// 发生异常时拦截操作
        /// </summary>
        /// <param name="filterContext"></param>
        protected override void OnException(ExceptionContext filterContext)
        {
            base.OnException(filterContext);
            SetCrossDomain();
            // Nothing further is done, so unhandled exceptions keep ASP.NET's normal error
            // handling.
            if (filterContext.ExceptionHandled)
            { return; }
        }
        /// <summary>
        /// 获取错误结果
        /// </summary>
        /// <param name="message">错误消息</param>
        /// <param name="title">错误标题</param>
        /// <returns></returns>
        protected ActionResult GetErrorResult(string message, string title = null)
        {
            SetCrossDomain();
            JsonResult jsr = new JsonResult();
            // Unlike BaseController's version, IsRedirectToLogin is always false and nothing is
            // stored in TempData.
            jsr.Data = new { IsRedirectToLogin = false, Success = false, Message = message, Title = title };
            return jsr;
        }
        /// <summary>
        /// 执行拦截操作
        /// </summary>
        /// <param name="filterContext"></param>
        protected override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            base.OnActionExecuting(filterContext);
            ViewBag.Title = "";
            ViewBag.NoticeTitle = "";
            ViewBag.NoticeContent = "";
            ViewBag.Paging = "AjaxPagerControl";
        }
        /// <summary>
        /// 显示错误提示
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public ActionResult Error(string msg)
        {
            // Renders the view named after this action for the current controller, with the
            // message in ViewBag.
            ViewBag.Title = "温馨提示";
            ViewBag.Message = msg;
            return View();
        }
    }
}
