/*
 * Success-or-failure results with a message, plus a generic form that sets its flag and message
 * either from the data it returns or from a failure type.
 */
namespace Util.Common
{
    /// <summary>
    /// 操作结果:是否成功与提示消息
    /// </summary>
    public class InfoResult
    {
        /// <summary>成功、失败的提示</summary>
        public const string Successfully = "操作成功", Error = "操作失败";

        public InfoResult()
        {
        }

        /// <summary>
        /// IsOk stays false here; only the generic Return(T) sets it true.
        /// </summary>
        public InfoResult(string message)
        {
            Message = message;
        }

        /// <summary>是否成功</summary>
        public bool IsOk { get; set; }

        /// <summary>提示消息</summary>
        public string Message { get; set; }
    }

    /// <summary>
    /// 带数据的操作结果
    /// </summary>
    public class InfoResult<T> : InfoResult
    {
        /// <summary>结果数据</summary>
        public T Data { get; set; }

        /// <summary>
        /// 以数据返回:数据为 Error 时失败
        /// </summary>
        public void Return( T data )
        {
            Data = data;
            // Object equality with the Error text decides the outcome: Return("操作失败") fails, while
            // any other value, null included, succeeds with Successfully.
            IsOk = !Equals( data, Error );
            Message = IsOk ? Successfully : Error;
        }

        /// <summary>
        /// 以失败类型返回
        /// </summary>
        public void Return( Util.Enums.InfoResultType type )
        {
            IsOk = false;
            Message = type == Util.Enums.InfoResultType.NotExist ? "记录不存在" : type == Util.Enums.InfoResultType.Existing ? "记录已存在" : Error;
        }
    }
}
