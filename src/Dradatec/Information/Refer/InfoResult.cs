#region 命名空间


#endregion

namespace Dradatec.Information.Refer
{
    /// <summary>
    /// 信息结果
    /// </summary>
    public class InfoResult
    {
        /// <summary>
        /// 是否成功
        /// </summary>
        public bool IsSuccess{ get; set; }
        /// <summary>
        /// 消息
        /// </summary>
        public string Message { get; set; }
        /// <summary>
        /// 内容
        /// </summary>
        public object Content { get; set; }
    }
}
