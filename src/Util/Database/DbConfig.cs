/*
 * Resolves named connection strings from the application's connectionStrings configuration.
 * DbConfig looks up one name when it is constructed and throws if the name is absent. DbReadWrite
 * pairs a read and a write DbConfig and shares one instance when both names match.
 */
using System.Configuration;

namespace Util.Database
{
    /// <summary>
    /// 数据库连接配置
    /// </summary>
    public class DbConfig
    {
        /// <summary>
        /// 由Web.config中connectionStrings节点的连接名创建配置
        /// </summary>
        /// <param name="connectionName">连接字符串名称</param>
        public DbConfig( string connectionName )
        {
            Name = connectionName;
            var setting = ConfigurationManager.ConnectionStrings[connectionName];
            // A missing name throws ConfigurationErrorsException with the name appended, so no
            // DbConfig exists without a connection string.
            if ( setting == null )
                throw new ConfigurationErrorsException( "connectionStrings 中缺少连接: " + connectionName );
            ConnectionString = setting.ConnectionString;
        }

        /// <summary>
        /// 连接名称
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// 连接字符串
        /// </summary>
        public string ConnectionString { get; private set; }
    }

    /// <summary>
    /// 读写分离的数据库配置
    /// </summary>
    public class DbReadWrite
    {
        /// <summary>
        /// 读、写连接名称相同时可只给读连接名
        /// </summary>
        public DbReadWrite( string keyRead, string keyWrite = null )
        {
            ReadConfig = new DbConfig( keyRead );
            // A null, empty or equal write name reuses the read instance: DbReadWrite("Main") and
            // DbReadWrite("Main","Main") both give WriteConfig == ReadConfig, while
            // DbReadWrite("Main","Log") looks up both names.
            WriteConfig = string.IsNullOrEmpty( keyWrite ) || keyWrite == keyRead ? ReadConfig : new DbConfig( keyWrite );
        }

        /// <summary>
        /// 读配置
        /// </summary>
        public DbConfig ReadConfig { get; private set; }

        /// <summary>
        /// 写配置
        /// </summary>
        public DbConfig WriteConfig { get; private set; }
    }
}
