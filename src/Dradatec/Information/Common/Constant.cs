namespace Dradatec.Information.Common
{
    /// <summary>
    /// 常量(会话键)
    /// </summary>
    public static class Constant
    {
        /// <summary>
        /// 会话中的用户凭证(UserCertificate)
        /// </summary>
        public const string UserCertificate = "UserCertificate";

        /// <summary>
        /// 会话中的用户ID
        /// </summary>
        public const string UserCertificateID = "UserCertificateID";
    }

    /// <summary>
    /// 提示类型
    /// </summary>
    public enum EnumPromptType
    {
        /// <summary>
        /// 成功
        /// </summary>
        Success = 0,
        /// <summary>
        /// 错误
        /// </summary>
        Error = 1
    }
}
