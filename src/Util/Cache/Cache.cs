/*
 * Wraps the ASP.NET runtime cache with a load-on-miss lookup keyed by string.
 */
using System;
using System.Web;

namespace Util.Cache
{
    /// <summary>
    /// 应用程序缓存
    /// </summary>
    public static class Cache
    {
        /// <summary>
        /// 取缓存,没有时由 load 取得并缓存
        /// </summary>
        public static T Get<T>( string key, Func<T> load ) where T : class
        {
            var value = HttpRuntime.Cache[key] as T;
            if ( value == null )
            {
                value = load();
                // A null load result is not stored, so load runs again on the next call; stored
                // entries have no expiry.
                if ( value != null ) HttpRuntime.Cache.Insert( key, value );
            }
            return value;
        }

        public static void Remove( string key ) { HttpRuntime.Cache.Remove( key ); }
    }
}
