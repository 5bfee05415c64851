/*
 * Declares the exception types, the result status enum and the result holder used by operations.
 * It also adds an extension that joins an exception's message with those of its inner exceptions,
 * up to a chosen depth.
 */
using System;
using System.Text;

namespace Dradatec.Security.SecurityCore
{
    /// <summary>
    /// 需要转到错误页的异常
    /// </summary>
    public class GoToErrorPageException : Exception
    {
        public GoToErrorPageException(string message) : base(message) { }
    }

    /// <summary>
    /// 业务异常,其消息直接提示给用户
    /// </summary>
    public class BizException : Exception
    {
        public BizException(string message) : base(message) { }
    }

    /// <summary>
    /// 身份验证失败的异常
    /// </summary>
    public class BaseAuthenticationException : Exception
    {
        public BaseAuthenticationException(string message) : base(message) { }
    }

    /// <summary>
    /// 操作结果状态
    /// </summary>
    public enum Status
    {
        /// <summary>
        /// Success is 1 and Error is 2, so a Status left at its default of 0 matches neither
        /// member.
        /// </summary>
        Success = 1,
        Error = 2,
    }

    /// <summary>
    /// 操作上下文结果
    /// </summary>
    public class OperationContextResult
    {
        public string Message { get; set; }
        public Status Status { get; set; }
        public string Title { get; set; }
    }

    /// <summary>
    /// 异常扩展
    /// </summary>
    public static class ExceptionExtensions
    {
        /// <summary>
        /// 获取异常消息:level 为内部异常的层数,0 只取本层,-1 取全部
        /// </summary>
        public static string GetExceptionMessage(this Exception ex, int level = 0)
        {
            var sb = new StringBuilder(ex.Message);
            // Each pass decrements level, and the loop stops at 0. A negative level never reaches
            // 0, so every inner exception is read. For example, with two inner exceptions and
            // level 1, the result is the outer message, a space and the first inner message.
            for (var inner = ex.InnerException; inner != null && level != 0; inner = inner.InnerException, level--)
            {
                sb.Append(" ").Append(inner.Message);
            }
            return sb.ToString();
        }
    }
}

namespace Dradatec.Common
{
    /// <summary>
    /// 无权访问数据资源的异常
    /// </summary>
    public class AccessDeniedDataResourceException : Exception
    {
        public AccessDeniedDataResourceException(string message) : base(message) { }
    }
}
