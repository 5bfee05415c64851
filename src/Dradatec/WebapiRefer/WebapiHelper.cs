/*
 * Keeps Web API settings in static fields shared across the whole application domain, with
 * UseConfig taking a WebApiConfig and GetActionParameter taking the current HttpActionContext.
 */
using System;
using System.Collections.Generic;
using System.Web.Http.Controllers;
using Util.Common;

namespace Dradatec.WebapiRefer
{
    /// <summary>
    /// Web服务公共函数类
    /// </summary>
    public class WebApiHelper
    {
        private static string primaryText = null;
        private static string secondaryText = null;
        private static readonly object syncRoot = new object();

        /// <summary>
        /// Static, so one configuration serves every request; it stays null until assigned.
        /// </summary>
        internal static WebApiConfig config = null;
        internal static string configTitle;
        internal static string configVersion;
        /// <summary>
        /// Has the same delegate shape as WebApiConfig.VerifyActionExecuting: it takes an
        /// ApiActionParameter and returns an InfoResult.
        /// </summary>
        internal static Func<ApiActionParameter, InfoResult> actionParameterVerifier;
        internal static List<string> ignoredIpList;
        internal static bool isConfigured = false;

        public static void UseConfig(WebApiConfig tApiConfig)
        {
        }

        /// <summary>
        /// 将HttpActionContext ActionArguments 参数转换为请求参数对象
        /// </summary>
        /// <param name="context">当前上下文</param>
        public static ApiActionParameter GetActionParameter(HttpActionContext context)
        {
            return null;
        }
    }
}
