using System;
using Util.Database;

namespace Dradatec.Information
{
    /// <summary>
    /// 信息库(mis_*)的数据库配置
    /// </summary>
    public static class InformationDbConfig
    {
        static readonly Lazy<DbConfig> config = new Lazy<DbConfig>( () => new DbConfig( "Information" ), true );

        /// <summary>
        /// 连接配置:Web.config connectionStrings 中名为 "Information" 的连接
        /// </summary>
        public static DbConfig Config
        {
            get { return config.Value; }
        }

        /// <summary>
        /// 项目ID的参数名
        /// </summary>
        public const string DbParamName = "ProjectID";
    }
}
