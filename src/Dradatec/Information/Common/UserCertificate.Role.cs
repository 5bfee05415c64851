namespace Dradatec.Information.Common
{
    /// <summary>
    /// 用户凭证:角色
    /// </summary>
    public partial class UserCertificate
    {
        /// <summary>
        /// 用户所属角色ID,逗号分隔
        /// </summary>
        public string roleCode { get; set; }
    }
}
