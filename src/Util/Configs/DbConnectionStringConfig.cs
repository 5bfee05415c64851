/*
 * Holds one process-wide read/write connection pair, chosen by connection names through
 * Initialize.
 */
using Util.Database;

namespace Util.Configs
{
    /// <summary>
    /// 连接串配置:读写连接(由连接名初始化)
    /// </summary>
    public sealed class DbConnectionStringConfig
    {
        public static DbConnectionStringConfig Instance { get; } = new DbConnectionStringConfig();

        DbReadWrite _rw;

        /// <summary>
        /// 由 connectionStrings 的连接名初始化,写连接名为空时读写同一连接
        /// </summary>
        public void Initialize( string keyRead, string keyWrite = null )
        {
            _rw = new DbReadWrite( keyRead, keyWrite );
        }

        /// <summary>
        /// Both properties dereference the pair set by Initialize, so reading either one before
        /// that call throws a NullReferenceException.
        /// </summary>
        public DbConfig ReadConfig { get { return _rw.ReadConfig; } }
        public DbConfig WriteConfig { get { return _rw.WriteConfig; } }
    }
}
