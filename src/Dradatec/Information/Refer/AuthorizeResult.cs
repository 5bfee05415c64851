#region 命名空间


#endregion

namespace Dradatec.Information.Refer
{
    /// <summary>
    /// 授权结果
    /// </summary>
    public class AuthorizeResult
    {
        /// <summary>
        /// 是否授权成功
        /// </summary>
        public bool IsAuthorize { get; set; }
        /// <summary>
        /// 失败描述信息
        /// </summary>
        public string ErrorDescription { get; set; }
    }
}
