using Util.Configs;
using Util.Database;

namespace Dradatec.Datasource.Config
{
    /// <summary>
    /// 核心配置
    /// </summary>
    public sealed class CoreConfig
    {
        /// <summary>
        /// 配置版本
        /// </summary>
        public const string Version = "2.0.0.0";
        /// <summary>
        /// 本版年份
        /// </summary>
        public const string Veryear = "2018";
        /// <summary>
        /// 锁定对象
        /// </summary>
        private static object key = new object();
        /// <summary>
        /// 是否已加载配置
        /// </summary>
        public static bool IsLoadConfig { get { return true; } }
        /// <summary>
        /// 获取读数据库配置
        /// </summary>
        internal static DbConfig GetDbReadConfig()
        {
            return DbConnectionStringConfig.Instance.ReadConfig;
        }
        /// <summary>
        /// 获取写数据库配置
        /// </summary>
        internal static DbConfig GetDbWriteConfig()
        {
            return DbConnectionStringConfig.Instance.WriteConfig;
        }
        /// <summary>
        /// 加载配置文件
        /// </summary>
        /// <param name="keyRead">连接串关键字</param>
        /// <param name="keyWrite">写连接串关键字</param>
        public void Initialize(string keyRead, string keyWrite = null)
        {
            // 读写分离(写连接名为空时读写同一连接)
            DbConnectionStringConfig.Instance.Initialize(keyRead, keyWrite);
        }
        private static DbReadWrite dbReadWrite = null;
        private static bool isLoadFromFile = false;
    }
}
