/*
 * Reads two app settings once, on first use of the type, and exposes them as static values:
 * whether the error page is used and the upload size limit.
 */
namespace Dradatec.Distributed.WebBasics
{
    public sealed class BasePageHelper
    {
        /// <summary>
        /// 不用Microsoft企业库的DataAccess异常记录方法无法获取IsUseErrorPage，需要在Config设置
        /// </summary>
        public static bool IsUseErrorPage { get; private set; } = System.Configuration.ConfigurationManager.AppSettings["IsUseErrorPage"] == "Y";

        private static readonly object objLock = new object();

        /// <summary>
        /// 客户端COOKIE[名称]
        /// </summary>
        public const string ClientCookieName = "ClientName";


        /// <summary>
        /// 系统要求上传文件大小
        /// </summary>
        public static int MaxRequestLength { get; private set; } = 2097152000;

        /// <summary>
        /// Initializers run before this body, so IsUseErrorPage gets the same case-sensitive test
        /// twice; "y" or a missing key gives false.
        /// </summary>
        static BasePageHelper()
        {
            string value = System.Configuration.ConfigurationManager.AppSettings["IsUseErrorPage"];
            if (value == "Y")
            {
                BasePageHelper.IsUseErrorPage = true;
            }
            else
            {
                BasePageHelper.IsUseErrorPage = false;
            }

            string strMaxRequestLength = System.Configuration.ConfigurationManager.AppSettings["MaxRequestLength"];

            // A missing key keeps 2097152000; an unparsable value such as "abc" or "3000000000"
            // (beyond int) falls back to that number.
            if (strMaxRequestLength != null)
            {
                if (!int.TryParse(strMaxRequestLength, out int maxRequestLength))
                {
                    maxRequestLength = 2097152000;
                }
                MaxRequestLength = maxRequestLength;
            }
        }
    }
}
