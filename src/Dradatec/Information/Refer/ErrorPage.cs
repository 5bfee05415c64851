#region 命名空间


#endregion

namespace Dradatec.Information.Refer
{
    /// <summary>
    /// 错误页面(为了方便自定义错误信息页面对应的名称添加此类)
    /// </summary>
    public class ErrorPage
    {
        /// <summary>
        /// 视图名称:Error
        /// </summary>
        public const string ViewName = "Error";

        /// <summary>
        /// 标题
        /// </summary>
        public string Title{ get; set; }
        /// <summary>
        /// 信息
        /// </summary>
        public string Message { get; set; }
    }
}
