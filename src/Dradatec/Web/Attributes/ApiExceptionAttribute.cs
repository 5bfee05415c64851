/*
 * An MVC exception filter that turns only ApiRuntimeException into a JSON reply with success false
 * and the exception message. Other exceptions are left for other handling.
 */
using System.Web.Mvc;
using Dradatec.Core.Exceptions;

namespace Dradatec.Web.Attributes
{
    /// <summary>
    /// 把 ApiRuntimeException 转为 JSON {success:false, message}
    /// </summary>
    public class ApiExceptionAttribute : FilterAttribute, IExceptionFilter
    {
        /// <summary>
        /// 异常处理
        /// </summary>
        public void OnException( ExceptionContext filterContext )
        {
            var ex = filterContext.Exception as ApiRuntimeException;
            // Other exception types and exceptions that are already handled pass through
            // untouched.
            if ( ex == null || filterContext.ExceptionHandled )
                return;
            filterContext.ExceptionHandled = true;
            // Output already written is cleared, so the JSON is the only body sent.
            filterContext.HttpContext.Response.Clear();
            filterContext.Result = new JsonResult { Data = new { success = false, message = ex.Message }, JsonRequestBehavior = JsonRequestBehavior.AllowGet };
        }
    }
}
