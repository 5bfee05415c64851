/*
 * Reads the QQ login app id and key once from the application's appSettings into read-only static
 * fields.
 */
using System.Configuration;

namespace Dradatec.Contents.Config
{
    ///<summary>
    /// Qq登录配置
    ///</summary>
    public class QqOAuthConfiger
    {
        /// <summary>
        /// 应用编号(appId)
        /// </summary>
        public static readonly string AppID;
        /// <summary>
        /// 应用密钥(appKey)
        /// </summary>
        public static readonly string AppKey;

        static QqOAuthConfiger()
        {
            AppID = ConfigurationManager.AppSettings["FZ_Qq_OAuthAppID"];
            // A missing, empty or whitespace-only setting becomes string.Empty, so AppID and
            // AppKey are never null after the static constructor runs.
            if (string.IsNullOrWhiteSpace(AppID))
            {
                AppID = string.Empty;
            }
            AppKey = ConfigurationManager.AppSettings["FZ_Qq_OAuthAppKey"];
            if (string.IsNullOrWhiteSpace(AppKey))
            {
                AppKey = string.Empty;
            }
        }
    }
}
