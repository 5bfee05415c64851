using System;

namespace Dradatec.Core.Exceptions
{
    /// <summary>
    /// 接口运行时异常:消息作为操作失败的提示返回给调用方(见 Dradatec.Web.Attributes.ApiExceptionAttribute)
    /// </summary>
    public class ApiRuntimeException : Exception
    {
        /// <summary>
        /// 创建异常
        /// </summary>
        public ApiRuntimeException( string message ) : base( message )
        {
        }
    }
}
