/*
 * Holds the database read and write configurations as static state behind a lock, with an init
 * counter, an init flag and cached copies, and exposes them through the ReadConfig and WriteConfig
 * properties once Initialize is given a read key and an optional write key. In the code shown,
 * Initialize has an empty body and both properties return null, so the static fields keep their
 * initial null, false and zero values.
 */
using Util.Database;

namespace Dradatec.Contents.Config
{
    /// <summary> 
    /// 数据库配置
    /// </summary>
    public sealed class DbConfiger
    {
        /// <summary>
        /// 初始化标记
        /// </summary>
        private static int _initCount = 0;
        /// <summary>
        /// 初始化标记
        /// </summary>
        private static bool _initialized = false;
        /// <summary>
        /// 锁
        /// </summary>
        private static object _lock = new object();

        /// <summary>
        /// 数据库配置
        /// </summary>
        private static DbConfig _readConfig = null;
        /// <summary>
        /// 数据库配置
        /// </summary>
        private static DbConfig _writeConfig = null;
        /// <summary>
        /// 数据库配置
        /// </summary>
        private static DbConfig _cachedReadConfig = null;
        /// <summary>
        /// 数据库配置
        /// </summary>
        private static DbConfig _cachedWriteConfig = null;

        /// <summary>
        /// 数据库读配置
        /// </summary>
        internal static DbConfig ReadConfig
        {
            get { return null; }
        }

        /// <summary>
        /// 数据库写配置
        /// </summary>
        internal static DbConfig WriteConfig
        {
            get { return null; }
        }

        /// <summary>
        /// 初始化数据库配置
        /// </summary>
        public static void Initialize(string keyRead, string keyWrite = null)
        {
        }
    }
}
