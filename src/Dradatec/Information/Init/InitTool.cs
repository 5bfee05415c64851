using System;
using System.Configuration;
using Dradatec.Information.Config;

namespace Dradatec.Information.Init
{
    /// <summary>
    /// 站点启动时的初始化设置
    /// </summary>
    public static class InitTool
    {
        /// <summary>
        /// 数据层运行参数(自动调整表、跟踪SQL、SQL参数化)的提供方法
        /// </summary>
        public static Func<MisConfig> MisConfig { get; set; }
    }

    /// <summary>
    /// Web.config 配置读取
    /// </summary>
    public static class ConfigHelper
    {
        /// <summary>
        /// 读取 appSettings 中的配置值
        /// </summary>
        public static string GetAppSettings(string key)
        {
            return ConfigurationManager.AppSettings[key];
        }

        /// <summary>
        /// 默认数据库连接名
        /// </summary>
        public static string GetDefaultDbKey()
        {
            return "Information";
        }

        /// <summary>
        /// 系统配置(appSettings)
        /// </summary>
        public static SystemConfig GetSystemConfig()
        {
            return new SystemConfig { CrossDomain = GetAppSettings("CrossDomain") };
        }
    }

    /// <summary>
    /// 系统配置
    /// </summary>
    public class SystemConfig
    {
        /// <summary>
        /// 允许跨域ajax的域名(逗号分隔,* 为全部)
        /// </summary>
        public string CrossDomain { get; set; }
    }
}
