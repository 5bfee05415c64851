/*
 * Keeps two registries of controller namespace strings, one for areas and one general, as public
 * static lists created by the static constructor. Both append methods add a name only when it is
 * not already present, and they share one lock.
 */
using System.Collections.Generic;
using System.Web.Mvc;

namespace Dradatec.Information.WebBasics
{
    /// <summary>
    /// 命名空间助手类
    /// </summary>
    public class NamespaceHelper
    {
        /// <summary>
        /// 区域控制器的命名空间列表
        /// </summary>
        public static List<string> AreaNamespaces = null;

        /// <summary>
        /// 控制器的命名空间列表
        /// </summary>
        public static List<string> Namespaces = null;

        static object lockObj = new object();

        static NamespaceHelper()
        {
            AreaNamespaces = new List<string>();
            Namespaces = new List<string>();
        }

        /// <summary>
        /// 添加一个区域命名空间对象到AreaNamespaces中
        /// </summary>
        /// <param name="nSpace">新的区域命名空间对象</param>
        public static void AppendAreaNamespace(string nSpace)
        {
            // Contains and Add run under the lock, so concurrent callers cannot both pass the
            // check and insert the same name twice; code reading the public lists takes no lock.
            lock (lockObj)
            {
                if (!AreaNamespaces.Contains(nSpace))
                    AreaNamespaces.Add(nSpace);
            }
        }

        /// <summary>
        /// 添加一个命名空间对象到Namespaces中
        /// </summary>
        /// <param name="nSpace">新的命名空间对象</param>
        public static void AppendNamespace(string nSpace)
        {
            lock (lockObj)
            {
                if (!Namespaces.Contains(nSpace))
                    Namespaces.Add(nSpace);
            }
        }
    }
}
