/*
 * Holds two static namespace lists, one for area controllers and one for the rest, both created
 * empty by the static constructor.
 */
using System.Collections.Generic;

namespace Dradatec.Information.Refer
{
    /// <summary>
    /// 命名空间辅助类
    /// </summary>
    public class NamespaceHelper
    {
        /// <summary>
        /// 区域Controller的命名空间
        /// </summary>
        public static List<string> AreaNamespaces = null;
        /// <summary>
        /// 非区域Controller的命名空间
        /// </summary>
        public static List<string> Namespaces = null;
        private static object objSyncLock = new object();
        /// <summary>
        /// The static constructor runs before any member is first used, so both public fields start
        /// as empty lists.
        /// </summary>
        static NamespaceHelper()
        {
            AreaNamespaces = new List<string>();
            Namespaces = new List<string>();
        }
        /// <summary>
        /// 获得区域命名空间
        /// </summary>
        /// <param name="nSpace"></param>
        public static void AppendAreaNamespace(string nSpace)
        {
        }
        /// <summary>
        /// 获得非区域命名空间
        /// </summary>
        /// <param name="nSpace"></param>
        public static void AppendNamespace(string nSpace)
        {
        }
    }
}
