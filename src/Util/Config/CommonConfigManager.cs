using System.Configuration;

namespace Util.Config
{
    /// <summary>
    /// 公共配置
    /// </summary>
    public class CommonConfigManager
    {
        /// <summary>
        /// 当前配置
        /// </summary>
        public static CommonConfigManager Current { get; } = new CommonConfigManager();

        /// <summary>
        /// Web.config 中的配置
        /// </summary>
        public WebConfigInfo WebConfig { get; } = new WebConfigInfo();
    }

    /// <summary>
    /// Web.config 配置
    /// </summary>
    public class WebConfigInfo
    {
        /// <summary>
        /// 加密配置
        /// </summary>
        public EncryptConfigInfo Encrypt { get; } = new EncryptConfigInfo();
    }

    /// <summary>
    /// 加密配置
    /// </summary>
    public class EncryptConfigInfo
    {
        /// <summary>
        /// 默认密码盐
        /// </summary>
        public const string DefaultPasswordSalt = "Mis#Salt@2019";

        /// <summary>
        /// 密码盐:appSettings "Encrypt.PasswordSalt",未配置时为 DefaultPasswordSalt
        /// </summary>
        public string PasswordSalt
        {
            get { return ConfigurationManager.AppSettings["Encrypt.PasswordSalt"] ?? DefaultPasswordSalt; }
        }
    }
}
