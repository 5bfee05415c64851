/*
 * Message handler that rejects requests from clients the supplied function does not accept, before
 * they reach routing and controllers. SendAsync finds the caller's address with GetClientIpAddress
 * and passes it to the function. When the returned InfoResult is not IsOk, it answers 401 with a
 * JSON InfoResult holding that result's message; otherwise the request goes on to the inner
 * handler.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Util.Common;
using Util.Web;
using WebUtility = Util.Web.WebUtility;

namespace Dradatec.WebapiRefer
{
    public class FilterHandler : DelegatingHandler
    {

        #region ---INIT-- 校验规则
        /// <summary>
        ///  服务标识
        /// </summary>
        private string[] _RequestSncode;
        /// <summary>
        /// IP白名单
        /// </summary>
        private static Func<string, InfoResult> _verifyIpWhite;
        #endregion

        /// <summary>
        /// 以各种校验信息初始化消息处理器
        /// </summary>
        /// <param name="verifyIpWhite">IP黑白名单检测函数</param>
        public FilterHandler(Func<string, InfoResult> verifyIpWhite)
        {
            // The function is kept in a static field, so each new FilterHandler replaces it for
            // every existing instance, and all of them use the one set last. It must not be null,
            // as it is invoked on every request.
            _verifyIpWhite = verifyIpWhite;
        }

        protected async override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request,
            CancellationToken cancellationToken)
        {
            #region ----DO NOT CHANGE!!!------

            #region--返回值说明--0: 成功 1：　消息体为空　2：服务标识校验失败　3：　安全验证失败　4：非法ＩＰ客户端

            //0: 成功
            //1：　消息体为空
            //2：服务标识校验失败
            //3：　安全验证失败
            //4：非法ＩＰ客户端

            #endregion

            var clientIp = request.GetClientIpAddress();

            #region--IP白名单过滤

            var ipValid = _verifyIpWhite(clientIp);
            if (!ipValid.IsOk)
            {
                //拒绝访问 4
                return CreateResponse(request, HttpStatusCode.Unauthorized, ipValid.Message);
            }

            #endregion

            return await base.SendAsync(request, cancellationToken);

            #endregion
        }

        /// <summary>
        /// 生成返回内容
        /// </summary>
        /// <param name="request"></param>
        /// <param name="statusCode"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        protected HttpResponseMessage CreateResponse(HttpRequestMessage request, HttpStatusCode statusCode, string message)
        {
            // Example: message "denied" gives a body serialising an InfoResult with IsOk false and
            // Message "denied", declared with WebUtility.ContentTypeHtml and
            // UtilString.CurrentEncoding.
            var resultMsg = UtilString.ToJson(new InfoResult { IsOk = false, Message = message });
            return new HttpResponseMessage
            {
                StatusCode = statusCode,
                Content = new StringContent(resultMsg, UtilString.CurrentEncoding, WebUtility.ContentTypeHtml),
            };

        }
    }
}
