using System;
using System.Collections.Generic;
using System.Web.Http;
using System.Web.Http.Dispatcher;
using Util.Common;

namespace Dradatec.WebapiRefer
{
    /// <summary>
    /// 集成Web服务配置
    /// </summary>
    public class WebApiConfig
    {
        /// <summary>
        /// 当前本支
        /// </summary>
        public const string Version = "2.0.0.0";

        /// <summary>
        /// 当前年份
        /// </summary>
        public const string Veryear = "2019";

        /// <summary>
        /// 是否启用Gzip压缩 default true
        /// </summary>
        public bool IsZipOutput { get; set; } = true;

        /// <summary>
        /// 接口所在命名空间 默认为 Api
        /// 当接口命名空间不是Api时，应当设置默认使用的命名空间。
        /// 如，ApiXxx 则表示全部
        /// </summary>
        public string ApiNamespace { get; set; }

        /// <summary>
        /// Swagger接口文档参数配置
        /// </summary>
        public SwaggerInfo SwaggerInfo { get; set; }

        /// <summary>
        /// IP验证
        /// </summary>
        public Func<string, InfoResult> VerifyIpWhite { get; set; }

        /// <summary>
        /// 签名或行为验证
        /// </summary>
        public Func<ApiActionParameter, InfoResult> VerifyActionExecuting { get; set; }

        /// <summary>
        /// 忽略的IP验证接口名（接口类完整名=ControllerFullName，如'ApiNamespace.ApiControllerName'）
        /// </summary>
        public List<string> IgnoreVerifyIpInterfaces { get; set; }

        /// <summary>
        /// 注册Web API:按命名空间选择控制器
        /// </summary>
        public static void Register(HttpConfiguration config)
        {
            config.Services.Replace(typeof(IHttpControllerSelector), new NamespaceHttpControllerSelector(config));
            ConfigureRoutes(config, null);
        }

        /// <summary>
        /// Takes the HTTP configuration and a string key and makes no change to either, so callers
        /// get no routes registered from this method.
        /// </summary>
        internal static void ConfigureRoutes(HttpConfiguration c, string k)
        {
        }
    }
}
