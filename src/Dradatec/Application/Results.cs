/*
 * Holds the result, enum and settings types that the application layer shares. Only SystemInfo
 * reads configuration. BaseResult's Success and Error change the same instance and return it, so a
 * call can be returned or chained directly.
 */
using System;
using System.Configuration;

namespace Dradatec.Application
{
    /// <summary>
    /// 操作所需的用户级别
    /// </summary>
    public enum UserLevel
    {
        /// <summary>系统管理员(超级管理员)</summary>
        SystemAdmin,
        /// <summary>管理员(持有角色的系统用户)</summary>
        Admin
    }

    /// <summary>
    /// 日志的操作类型
    /// </summary>
    public enum OperateType
    {
        Login,
        LogOff
    }

    /// <summary>
    /// 业务结果:OK、消息与数据
    /// </summary>
    public class BaseResult
    {
        public bool OK { get; set; }
        public string Message { get; set; }
        public object Data { get; set; }

        /// <summary>
        /// Sets OK and Message on this instance and returns it, so `return new
        /// BaseResult().Success();` works as written; Data keeps whatever it held before.
        /// </summary>
        public BaseResult Success(string message = "操作成功") { OK = true; Message = message; return this; }

        /// <summary>
        /// Clears OK and stores the message in place; Data is left unchanged, so a result reused
        /// after a success keeps its earlier data.
        /// </summary>
        public BaseResult Error(string message) { OK = false; Message = message; return this; }
    }

    /// <summary>
    /// 操作结果
    /// </summary>
    public class OperateResult
    {
        public bool Successed { get; set; }
        public object Data { get; set; }
    }

    /// <summary>
    /// Ajax 回复
    /// </summary>
    public class AjaxResult
    {
        public bool Success { get; set; }
        public string Message { get; set; }
    }

    /// <summary>
    /// 系统账号:appSettings "System.Account"、"System.Password";未配置时无系统账号
    /// </summary>
    public class SystemInfo
    {
        /// <summary>
        /// When the setting is missing, a new random GUID is used instead, so no typed-in account
        /// can match it; each SystemInfo instance gets its own GUID.
        /// </summary>
        public string SystemAccount { get; set; } = ConfigurationManager.AppSettings["System.Account"] ?? Guid.NewGuid().ToString();
        /// <summary>
        /// The password falls back the same way, with its own independent GUID when the setting is
        /// absent.
        /// </summary>
        public string SystemPassword { get; set; } = ConfigurationManager.AppSettings["System.Password"] ?? Guid.NewGuid().ToString();
        public string Password { get; set; }
        public bool IsSystem { get; set; }
    }

    /// <summary>
    /// 自增标识:不大于 Min 的标识为无
    /// </summary>
    public static class IdentityConstant
    {
        public const int Min = 0;
    }

    /// <summary>
    /// 业务异常:消息给用户看
    /// </summary>
    public class BusinessException : Exception
    {
        public BusinessException(string message) : base(message) { }
    }
}
