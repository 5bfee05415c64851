/*
 * Holds shared constants: two string names and the time limit used for cross-domain script
 * signature checks.
 */
namespace Dradatec.WebapiRefer
{
    public class KeyFlags
    {
        public const string ApiActionParameterName = "ApiActionParameter";
        public const string ApiResultPropertiesName = "ApiResultProperties";
        /// <summary>
        /// 可以用前端时间，优先推荐用本地时间
        /// 跨域脚本验证时限，时间戳超出当前时间该时限即过期
        /// </summary>
        public const int VerifySignTimeout = 1800;
    }
}
