namespace Util.Common
{
    /// <summary>
    /// 操作结果:是否成功与提示消息
    /// </summary>
    public class InfoResult
    {
        public InfoResult()
        {
        }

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
    }
}
