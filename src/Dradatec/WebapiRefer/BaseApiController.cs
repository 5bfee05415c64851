/*
 * Base class for Web API controllers that applies the action and exception filters and builds
 * responses through one lazily created ApiResponse. A derived action sets the protected MediaType,
 * RedirectUrl, ApiCookie and IsCrossDomain properties, then calls GetResponse or
 * GetResponseRedirect. Both copy those settings onto the ApiResponse before building the message.
 * The remaining helpers read cookies, the query string's Result value, the underlying request and
 * the current domain URL through Util.Web helpers and the request extensions.
 */
using System.Collections.Specialized;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using System.Web.Http.ModelBinding;
using Util.Common;
using Util.Web;

namespace Dradatec.WebapiRefer
{
    [ApiActionFilter]
    [ApiExceptionFilter]
    public class BaseApiController : System.Web.Http.ApiController
    {

        private ApiResponse _apiResponse;
        private ApiResponse ApiResponse
        {
            // Created on first use and kept for the controller's lifetime, so responses built by
            // one controller share the same ApiResponse and its last settings.
            get { return _apiResponse ?? (_apiResponse = new ApiResponse()); }
        }

        private bool _mIsCrossDomain = false;
        /// <summary>
        /// 跨域URL变化 支持正则跨域域名
        /// </summary>
        protected bool IsCrossDomain
        {
            get
            {
                return _mIsCrossDomain;
            }
            set { _mIsCrossDomain = value; }
        }

        private string _mRedirectUrl = null;
        /// <summary>
        /// URL重定向
        /// </summary>
        protected string RedirectUrl
        {
            get { return _mRedirectUrl; }
            set { _mRedirectUrl = value; }
        }


        /// <summary>
        /// Defaults to WebUtility.ContentTypeJs, so GetResponse replaces the StringContent's own
        /// Content-Type unless a derived class sets this to null or empty.
        /// </summary>
        private string _mMediaType = WebUtility.ContentTypeJs;
        /// <summary>
        /// 返回前端类型
        /// </summary>
        protected string MediaType
        {
            get { return _mMediaType; }
            set { _mMediaType = value; }
        }


        /// <summary>
        /// 写入COOKIE
        /// </summary>
        private WebApiCookie _mApiCookie = null;
        protected WebApiCookie ApiCookie
        {
            get { return _mApiCookie; }
            set { _mApiCookie = value; }
        }

        /// <summary>
        /// 获取COOKIE
        /// </summary>
        /// <param name="cookieName"></param>
        /// <returns></returns>
        protected NameValueCollection GetCookieCollection(string cookieName)
        {
            return WebUtility.GetRequestCookieCollection(cookieName);
        }

        /// <summary>
        /// 获取Cookie值;
        /// </summary>
        /// <param name="cookieName"></param>
        /// <returns></returns>
        protected string GetCookieValue(string cookieName)
        {
            var cookies = GetCookieCollection(cookieName);
            // A null collection gives an empty string, while a collection without the key gives
            // null from NameValueCollection.Get.
            return cookies != null ? cookies.Get(cookieName) : string.Empty;
        }

        protected string GetRequestResult()
        {
            var queryStrings = Request.GetQueryStrings();
            // With a query of "?a=1&Result=ok" this returns "ok". Without a Result key it returns
            // null; only a null collection gives an empty string.
            return queryStrings == null ? "" : queryStrings.Get("Result");
        }

        protected HttpRequestBase GetRequestBase()
        {
            // Prefers the context attached to the request and falls back to HttpContext.Current
            // when none is attached.
            return Request.GetHttpContext() != null
                ? Request.GetHttpContext().Request
                : System.Web.HttpContext.Current.Request;
        }

        /// <summary>
        /// MediaType, RedirectUrl, ApiCookie and IsCrossDomain must be copied before SetResponse,
        /// because SetResponse reads them to set headers.
        /// </summary>
        protected HttpResponseMessage GetResponse(string content)
        {
            ApiResponse.MediaType = MediaType;
            ApiResponse.RedirectUrl = RedirectUrl;
            ApiResponse.ApiCookie = ApiCookie;
            ApiResponse.IsCrossDomain = IsCrossDomain;
            // A null content becomes an empty StringContent, so the message built here always has
            // a body whose type MediaType may override.
            ApiResponse.SetResponse(new HttpResponseMessage { Content = new StringContent(content ?? string.Empty) });
            return ApiResponse.GetResponse();
        }

        protected HttpResponseMessage GetResponseRedirect(string location)
        {
            ApiResponse.MediaType = MediaType;
            // The location goes only to the ApiResponse; the controller's RedirectUrl property is
            // left unchanged for later calls.
            ApiResponse.RedirectUrl = location;
            ApiResponse.ApiCookie = ApiCookie;
            ApiResponse.IsCrossDomain = IsCrossDomain;
            ApiResponse.SetResponse(new HttpResponseMessage(System.Net.HttpStatusCode.Redirect));
            return ApiResponse.GetResponse();
        }

        /// <summary>
        /// 获取当前域名URL
        /// </summary>
        /// <param name="isNeedSsl"></param>
        /// <returns></returns>
        protected string GetCurrentDomainUrl(bool isNeedSsl = false)
        {
            return WebUtility.GetCurrentDomainUrl(isNeedSsl);
        }
    }
}
