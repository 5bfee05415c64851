/*
 * Extensions that read the client address and query string from a Web API request in whichever
 * hosting form supplied them. Both look first at the ASP.NET context stored in the request's
 * properties and fall back to other sources when it is absent.
 */
using System.Collections.Specialized;
using System.Net.Http;
using System.Web;
using Util;
using Util.Common;
using Util.Web;

namespace Dradatec.WebapiRefer
{
    public static class HttpRequestMessageExtensions
    {
        public static string GetClientIpAddress(this HttpRequestMessage request)
        {
            const string httpContext = "MS_HttpContext";
            const string remoteEndpointMessage = "System.ServiceModel.Channels.RemoteEndpointMessageProperty";
            const string ownerHttpContext = "System.Web.HttpContextWrapper";

            if (request.Properties.ContainsKey(httpContext))
            {
                // The stored objects are read through dynamic, so member names are resolved at run
                // time, and an object lacking them throws a RuntimeBinderException.
                dynamic ctx = request.Properties[httpContext];
                if (ctx != null)
                {
                    return ctx.Request.UserHostAddress;
                }
            }


            if (request.Properties.ContainsKey(remoteEndpointMessage))
            {
                dynamic remoteEndpoint = request.Properties[remoteEndpointMessage];
                if (remoteEndpoint != null)
                {
                    // When present, the WCF remote endpoint property supplies the address.
                    return remoteEndpoint.Address;
                }
            }
            if (request.Properties.ContainsKey(ownerHttpContext))
            {
                dynamic ctx = request.Properties[ownerHttpContext];
                if (ctx != null)
                {
                    return ctx.Request.UserHostAddress;
                }
            }

            if (HttpContext.Current != null)
            {
                return HttpContext.Current.Request.UserHostAddress;
            }

            // Returned when no context or endpoint property is found and HttpContext.Current is
            // null.
            return "127.0.0.1";

        }

        public static NameValueCollection GetQueryStrings(this HttpRequestMessage request)
        {
            const string httpContext = "MS_HttpContext";

            if (request.Properties.ContainsKey(httpContext))
            {
                dynamic ctx = request.Properties[httpContext];
                if (ctx != null)
                {
                    return ctx.Request.QueryString;
                }
            }

            // Without an ASP.NET context, the query is parsed from the request URI instead, so
            // "?a=1" still yields a=1.
            return request.RequestUri.ParseQueryString();
        }
    }
}
