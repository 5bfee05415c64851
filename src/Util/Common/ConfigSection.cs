/*
 * Keeps one configuration per project name for the life of the process, each holding a content
 * database setting built from that name.
 */
using System.Collections.Concurrent;
using Util.Database;

namespace Util.Common
{
    /// <summary>
    /// 项目的配置节:项目名即 connectionStrings 中的连接名
    /// </summary>
    public class ConfigSection
    {
        static readonly ConcurrentDictionary<string, ConfigSection> configs = new ConcurrentDictionary<string, ConfigSection>();

        /// <summary>
        /// 取项目的配置
        /// </summary>
        public static ConfigSection GetConfig( string project )
        {
            // GetOrAdd may run the factory twice when two threads ask for a new project at once,
            // but only one section is kept; a null project throws.
            return configs.GetOrAdd( project, p => new ConfigSection { CmsConfig = new CmsConfigSection { DbContent = new DbConfig( p ) } } );
        }

        /// <summary>
        /// 内容管理配置
        /// </summary>
        public CmsConfigSection CmsConfig { get; private set; }
    }

    /// <summary>
    /// 内容管理配置
    /// </summary>
    public class CmsConfigSection
    {
        /// <summary>
        /// 内容库
        /// </summary>
        public DbConfig DbContent { get; set; }
    }
}
