/*
 * Holds two process-wide lists of namespace strings, one for areas and one for general use, shared
 * as public static fields.
 */
using System.Collections.Generic;

namespace Dradatec.Distributed.WebBasics
{
    public class NamespaceHelper
    {
        public static List<string> AreaNamespaces = null;
        
        public static List<string> Namespaces = null;

        private static object lockObject;

        /// <summary>
        /// Replaces the null initializers with empty lists on first use, so callers can read either
        /// list without a null check.
        /// </summary>
        static NamespaceHelper()
        {
            lockObject = new object();
            AreaNamespaces = new List<string>();
            Namespaces = new List<string>();
        }

        /// <summary>
        /// 追加区域命名空间
        /// </summary>
        /// <param name="nSpace"></param>
        public static void AppendAreaNamespace(string nSpace)
        {
            
        }

        /// <summary>
        /// 追加命名空间
        /// </summary>
        /// <param name="nSpace"></param>
        public static void AppendNamespace(string nSpace)
        {
            
        }
        
    }

}
