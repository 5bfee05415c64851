/*
 * Carries a message together with the exception that caused it, passing both to the Exception
 * base.
 */
using System;

namespace Dradatec.Information
{
    /// <summary>
    /// 带内部异常的业务异常
    /// </summary>
    public class ExceptionEx : Exception
    {
        public ExceptionEx(string message, Exception innerException) : base(message, innerException) { }
    }
}
