/*
 * Builds the final HttpResponseMessage for a controller from settings stored on the instance. The
 * caller first sets MediaType, RedirectUrl, ApiCookie and IsCrossDomain, then calls SetResponse
 * with a message. SetResponse stores the message and adds a Location header, a Set-Cookie header,
 * a wildcard CORS origin and a replacement Content-Type as those settings call for. GetResponse
 * returns the stored message, and the instance keeps it and its settings until they are set again.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web;
using System.Web.Http;
using Util.Web;
using WebUtility = Util.Web.WebUtility;

namespace Dradatec.WebapiRefer
{
    /// <summary>
    /// response响应
    /// </summary>
    public class ApiResponse
    {
        public const string ResponseMediaType = "text/plain";
        private bool _mIsCrossDomain = false;
        /// <summary>
        /// 跨域URL变化 支持正则跨域域名
        /// </summary>
        public bool IsCrossDomain { get { return _mIsCrossDomain; } set { _mIsCrossDomain = value; } }

        private string _mRedirectUrl = null;
        /// <summary>
        /// URL重定向
        /// </summary>
        public string RedirectUrl { get { return _mRedirectUrl; } set { _mRedirectUrl = value; } }

        private string _mMediaType = null;
        /// <summary>
        /// 返回前端类型
        /// </summary>
        public string MediaType { get { return _mMediaType; } set { _mMediaType = value; } }

        /// <summary>
        /// 写入COOKIE
        /// </summary>
        private WebApiCookie _mApiCookie = null;
        public WebApiCookie ApiCookie
        {
            get { return _mApiCookie; }
            set { _mApiCookie = value; }
        }
        private HttpResponseMessage _mResponseMessage;

        public HttpResponseMessage GetResponse()
        {
            return _mResponseMessage;
        }
        public void SetResponse(HttpResponseMessage initResponse)
        {

            _mResponseMessage = initResponse;

            // This scratch redirect message only collects the Location and Set-Cookie headers,
            // which are then copied onto the stored message; its 302 status is never returned.
            var response = new HttpResponseMessage(HttpStatusCode.Redirect);

            if (string.IsNullOrEmpty(RedirectUrl) == false)
            {
                // RedirectUrl must be an absolute URI, since the Uri(string) constructor throws
                // UriFormatException for a relative one such as "/home".
                response.Headers.Location = new Uri(RedirectUrl);
            }

            if (ApiCookie != null)
            {
                response.Headers.Add("Set-Cookie",
                    WebUtility.GetResponseCookieCollection(ApiCookie.Key, ApiCookie.Value, ApiCookie.Domain,
                        ApiCookie.ExpireHour));
            }
            // Location is copied even when it is null, so a message that already carried a
            // Location loses it when RedirectUrl is null or empty.
            _mResponseMessage.Headers.Location = response.Headers.Location;
            if (response.Headers.Contains("Set-Cookie"))
            {
                _mResponseMessage.Headers.Add("Set-Cookie", response.Headers.GetValues("Set-Cookie"));
            }

            // CORS headers are added only after IsCrossDomain has been set to true.
            if (_mIsCrossDomain)
            {
                if (_mResponseMessage != null)
                {
                    // Removing first leaves exactly one Access-Control-Allow-Origin value even if
                    // the message already had one.
                    _mResponseMessage.Headers.Remove("Access-Control-Allow-Origin");
                    _mResponseMessage.Headers.Add("Access-Control-Allow-Origin", "*");
                }
            }

            // A message whose Content is null skips this step, so MediaType has no effect there.
            if (_mResponseMessage.Content != null)
            {
                if (string.IsNullOrEmpty(_mMediaType) == false)
                {
                    _mResponseMessage.Content.Headers.Remove("Content-Type");
                    // TryAddWithoutValidation stores the value as given, so MediaType may carry
                    // parameters such as a charset.
                    _mResponseMessage.Content.Headers.TryAddWithoutValidation("Content-Type", _mMediaType);
                }
            }
        }
        private CookieHeaderValue CreateCookies(WebApiCookie c)

        {
            CookieHeaderValue cookie = new CookieHeaderValue(c.Key, c.Value);

            cookie.Expires = DateTimeOffset.Now.AddDays(Convert.ToDouble(c.ExpireHour));
            cookie.Path = "/";
            cookie.Domain = HttpContext.Current.Request.Url.Host;
            return cookie;
        }
    }
}
