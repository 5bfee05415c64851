using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Primitives;
using Microsoft.IdentityModel.Tokens;
using Microsoft.OpenApi.Models;
using Swashbuckle.AspNetCore.SwaggerGen;
using Swashbuckle.AspNetCore.SwaggerUI;
using System.Collections.Concurrent;

namespace Dradatec.WebRefer
{
    /// <summary>
    /// Api接口信息
    /// </summary>
    public class WebapiInfo
    {
        /// <summary>
        /// Swagger接口标题
        /// </summary>
        public string SwaggerTitle { get; set; }

        /// <summary>
        /// Swagger接口版本
        /// </summary>
        public string SwaggerVersion { get; set; }

        /// <summary>
        /// Swagger接口文档的生成方式
        /// </summary>
        public string SwaggerDocExpansion { get; set; }

        /// <summary>
        /// 接口项目地址
        /// </summary>
        public string SwaggerXmlPath { get; set; }

        /// <summary>
        /// 接口项目地址集合
        /// </summary>
        public List<string> SwaggerXmlList { get; set; }

        /// <summary>
        /// OpenApi的参数集合
        /// </summary>
        public List<OpenApiParameter> OpenApiParameters { get; set; }

        /// <summary>
        /// Ip地址配置
        /// </summary>
        public IpAddressConfigInfo IpAddressConfigInfo { get; set; }

        /// <summary>
        /// 请求节流配置
        /// </summary>
        public ThrottleConfigInfo ThrottleConfigInfo { get; set; }

        /// <summary>
        /// 加密签名配置
        /// </summary>
        public SignConfigInfo SignConfigInfo { get; set; }

        /// <summary>
        /// 忽略接口项集合
        /// </summary>
        public Dictionary<string, IgnoreInterface> IgnoreInterfaces { get; set; }
    }

    /// <summary>
    /// 忽略接口项
    /// </summary>
    public class IgnoreInterface
    {
        /// <summary>
        /// 是否启用加密签名
        /// </summary>
        public bool HasDataSign { get; set; } = true;

        /// <summary>
        /// 是否启用节流验证
        /// </summary>
        public bool HasThrottle { get; set; } = true;

        /// <summary>
        /// 是否启用IP白名单验证
        /// </summary>
        public bool HasIpWhite { get; set; } = true;

        /// <summary>
        /// 是否记录接口调用
        /// </summary>
        public bool HasLogData { get; set; } = true;
    }

    /// <summary>
    /// 节流信息
    /// </summary>
    public class ThrottleInterface
    {
        readonly object lockObj = new object();

        /// <summary>
        /// 节流key
        /// </summary>
        public string ThrottleKey { get; set; }

        /// <summary>
        /// 时间段
        /// </summary>
        public int TimeSpanSeconds { get; set; }

        /// <summary>
        /// 允许最大请求
        /// </summary>
        public long AllowMaxCount { get; set; }

        /// <summary>
        /// Kept as a plain field behind the property, because a field can be passed by ref (for
        /// example to Interlocked) while a property cannot. The value is in DateTime ticks, at
        /// 10,000,000 per second.
        /// </summary>
        long periodStartTicks;

        /// <summary>
        /// Kept as a plain field for the same reason as the period start, so the count can be
        /// changed by ref without going through the property setter.
        /// </summary>
        long requestCount;

        /// <summary>
        /// 时间段开始时间
        /// </summary>
        public long PeriodStartTicks { get => periodStartTicks; set => periodStartTicks = value; }

        /// <summary>
        /// 请求统计
        /// </summary>
        public long RequestCount { get => requestCount; set => requestCount = value; }

        /// <summary>
        /// 单位窗口时间的请求更新
        /// </summary>
        /// <returns>
        ///    false 节流流失
        ///    true  还可访问
        /// </returns>
        public bool Update(DateTime now)
        {
            return true;
        }
    }

    /// <summary>
    /// 签名密钥信息
    /// </summary>
    public class SignKeySecret
    {
        /// <summary>
        /// 签名密钥Key
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// 签名密钥Secret
        /// </summary>
        public string Secret { get; set; }
    }

    /// <summary>
    /// 加密签名配置信息
    /// </summary>
    public class SignConfigInfo
    {
        /// <summary>
        /// 签名摘要超时秒数
        /// </summary>
        public int SignTimeout { get; set; } = 180;

        /// <summary>
        /// 是否排序忽略大小写
        /// </summary>
        public bool IsSortIgnoreCase { get; set; } = true;

        /// <summary>
        /// 验证密钥的集合
        /// </summary>
        public List<SignKeySecret> ApiKeySecrets { get; set; } = new List<SignKeySecret>();

    }


    /// <summary>
    /// Ip地址验证信息
    /// </summary>
    public class IpAddressConfigInfo
    {
        /// <summary>
        /// Ip地址信息配置集合
        /// </summary>
        public List<IpAddressInfo> IpAddressInfos { get; set; } = new List<IpAddressInfo>();

        /// <summary>
        /// 是否是白名单方式
        /// </summary>
        public bool IsWhiteIpAddressMode { get; set; } = false;
    }

    /// <summary>
    /// 限流配置信息
    /// </summary>
    public class ThrottleConfigInfo
    {
        /// <summary>
        /// 限流信息配置集合
        /// </summary>
        public Dictionary<string, ThrottleInfo> ThrottleInfos { get; set; } = new Dictionary<string, ThrottleInfo>();

        /// <summary>
        /// 请求间隔时间(秒)
        /// </summary>
        public int DefaultTimeSpanSeconds { get; set; } = 0;

        /// <summary>
        /// 允许请求次数
        /// </summary>
        public int DefaultAllowMaxCount { get; set; } = 0;
    }

    /// <summary>
    /// Jwt鉴权口令
    /// </summary>
    public class JwtToken
    {
        /// <summary>
        /// jwt的token
        /// </summary>
        public string Token { get; set; }

        /// <summary>
        /// token过期时间
        /// </summary>
        public DateTime Expires { get; set; }
    }

    /// <summary>
    /// Jwt参数
    /// </summary>
    public class JwtParameter
    {
        /// <summary>
        /// 发行人
        /// </summary>
        public string Issuer { get; set; }

        /// <summary>
        /// 订阅人
        /// </summary>
        public string Audience { get; set; }

        /// <summary>
        /// 密钥
        /// </summary>
        public string SecurityKey { get; set; }

        /// <summary>
        /// 默认超时时间
        /// </summary>
        public int? ExpireSecond { get; set; } = 3600;

        /// <summary>
        /// 默认使用Cookie
        /// </summary>
        public bool IsUseCookie { get; set; } = true;

        /// <summary>
        /// 授权方式
        /// </summary>
        public const string AuthenticationScheme = Microsoft.AspNetCore.Authentication.JwtBearer.JwtBearerDefaults.AuthenticationScheme;


        /// <summary>
        /// 策略
        /// </summary>
        public const string Policy = "Standard";
    }

    /// <summary>
    /// 默认的Swagger界面
    /// </summary>
    [ApiController]
    [Route("api/[controller]/[action]")]
    [ApiExplorerSettings(IgnoreApi = true)]
    public class SwaggerController : ControllerBase
    {
        /// <summary>
        /// 返回Swagger的JavaScript脚本
        /// </summary>
        [HttpGet]
        public ContentResult CnScript()
        {
            // This action is reached at GET api/Swagger/CnScript through the controller route
            // template. IgnoreApi on the class keeps this controller out of the generated API
            // document, so the documentation page can load this script without listing it as an
            // endpoint.
            return SwaggerBase.UtilConvert.SwaggerConfigCnResult();
        }

        /// <summary>
        /// 返回Swagger的Css样式
        /// </summary>
        [HttpGet]
        public ContentResult CssStyle()
        {
            return null;
        }
    }
}
