/*
 * Exception filter that logs an unhandled action exception and turns the outcome into a uniform
 * error response. An exception with no response yet gets a 500 response. A non-success response
 * then receives a JSON InfoResult body for 404 or 500, while other error codes keep their body,
 * and every non-success response passing through gets the same four extra headers.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http.Filters;
using Util.Common;
using Util.Logs;
using Util.Web;
using WebUtility = Util.Web.WebUtility;

namespace Dradatec.WebapiRefer
{
    public class ApiExceptionFilterAttribute : ExceptionFilterAttribute
    {
        public override void OnException(HttpActionExecutedContext context)
        {
            base.OnException(context);
            //log
            if (context.Exception != null)
            {
                // The exception goes both to the "Util" log4net log and to the monitor, before the
                // response is touched.
                Log4NetTool.WriteError("Util", context.Exception.ToString());
                Util.Monitor.MonitorManager.LogDotNetError(context.Exception);
            }
            // A thrown exception leaves no response yet, so a 500 is made for the body below.
            if (context.Response == null && context.Exception != null)
            {
                context.Response = context.Request.CreateResponse(HttpStatusCode.InternalServerError);
            }
            // Only non-success responses are changed.
            if (context != null && context.Response != null && context.Response.IsSuccessStatusCode == false)
            {
                switch (context.Response.StatusCode)
                {
                    case HttpStatusCode.NotFound:
                        // The 404 body is JSON but declared with WebUtility.ContentTypeHtml,
                        // unlike the 500 case below, which uses application/json.
                        context.Response.Content = new StringContent(UtilString.ToJson(new InfoResult("请求不存在")),
                            System.Text.Encoding.UTF8,
                            WebUtility.ContentTypeHtml);
                        break;
                    case HttpStatusCode.InternalServerError:
                        context.Response.Content = new StringContent(UtilString.ToJson(new InfoResult("请求内部发生错误，已被记录")),
                            System.Text.Encoding.UTF8,
                            "application/json");
                        break;
                }

                context.Response.Headers.Add("server", "JSP,nginx");
                context.Response.Headers.Add("X-XSS-Protection", "0");
                context.Response.Headers.Add("Content-Security-Policy", "referrer always");
                context.Response.Headers.Add("X-Powered-By", "PHP/7.0.27");
            }
        }
    }
}
