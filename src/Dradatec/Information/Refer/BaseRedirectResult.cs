/*
 * Redirects the browser through a script instead of an HTTP status: it writes a one-line script
 * that sets window.location.href to Url, then ends the response.
 */
using System.Web;
using System.Web.Mvc;

namespace Dradatec.Information.Refer
{
    /// <summary>
    /// 基类转向
    /// </summary>
    public class BaseRedirectResult : ActionResult
    {
        /// <summary>
        /// 请求地址
        /// </summary>
        public string Url { get; set; }
        /// <summary>
        /// 输出内容
        /// </summary>
        /// <param name="context"></param>
        public override void ExecuteResult(ControllerContext context)
        {
            if (context.IsChildAction) //这括号必须加，否则输出的是整个布局文件所有内容
            { return; }
            // JavaScriptStringEncode escapes quotes and backslashes, so the address stays inside
            // the single-quoted string.
            context.HttpContext.Response.Write("<script language='javascript'>window.location.href='"
                + HttpUtility.JavaScriptStringEncode(this.Url) + "'</script>");
            // Response.End stops the rest of the pipeline, so nothing written after the script
            // reaches the client.
            context.HttpContext.Response.End();
        }
        /// <summary>
        /// BaseRedirectResult
        /// </summary>
        /// <param name="url"></param>
        public BaseRedirectResult(string url)
        {
            this.Url = url;
        }
    }
}
