/*
 * Wraps the site-wide ASP.NET cache with string-keyed reads, timed writes and removal, and keeps
 * its own record of expiry times so the remaining lifetime of an entry can be reported. It also
 * offers a shared one-instance-per-type container, a decoder for interface parameters checked by
 * an MD5 suffix, and a string-repeat extension.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.Caching;
using Util.Config;
using Util.Security;

namespace Dradatec.Information.Common
{
    /// <summary>
    /// 站点缓存(HttpRuntime.Cache)的字符串键访问
    /// </summary>
    public class StringCache<T>
    {
        /// <summary>
        /// Static in a generic class, so each closed StringCache&lt;T&gt; keeps its own expiry
        /// record. Only WriteMinutes adds entries.
        /// </summary>
        private static readonly ConcurrentDictionary<string, DateTime> expires = new ConcurrentDictionary<string, DateTime>();

        /// <summary>
        /// 缓存内容的快照(键 - 值)
        /// </summary>
        public Dictionary<string, object> Cache()
        {
            var items = new Dictionary<string, object>();
            // Copies every entry in the site cache, including entries not written through this
            // class.
            foreach (DictionaryEntry entry in HttpRuntime.Cache)
                items[(string)entry.Key] = entry.Value;
            return items;
        }
        public object Get(string key)
        {
            return HttpRuntime.Cache[key];
        }
        /// <summary>
        /// 写入缓存,minutes 分钟后过期
        /// </summary>
        public void WriteMinutes(string key, string value, int minutes)
        {
            var expire = DateTime.Now.AddMinutes(minutes);
            // The expiry is absolute with no sliding: an entry written with 10 minutes is gone 10
            // minutes later, however often it is read.
            HttpRuntime.Cache.Insert(key, value, null, expire, System.Web.Caching.Cache.NoSlidingExpiration);
            expires[key] = expire;
        }
        public void Remove(string key)
        {
            HttpRuntime.Cache.Remove(key);
        }
        /// <summary>
        /// 剩余秒数(无过期时间为0)
        /// </summary>
        public int LeftTime(string key)
        {
            DateTime expire;
            // The cast truncates, so 90.7 seconds left gives 90. An unknown key or a passed expiry
            // gives 0.
            return expires.TryGetValue(key, out expire) && expire > DateTime.Now ? (int)(expire - DateTime.Now).TotalSeconds : 0;
        }
    }

    /// <summary>
    /// 缓存项:键及剩余秒数
    /// </summary>
    public class StringCacheDynamic
    {
        public string key { get; set; }
        public int LeftTime { get; set; }
    }

    /// <summary>
    /// 站点对象容器:每类型一个共享实例
    /// </summary>
    public class ContextContainer
    {
        public static ContextContainer Container { get; } = new ContextContainer();
        private readonly ConcurrentDictionary<Type, object> items = new ConcurrentDictionary<Type, object>();

        public T Resolve<T>() where T : new()
        {
            // Under a race the factory may run more than once, but only one instance is stored and
            // returned to every caller.
            return (T)items.GetOrAdd(typeof(T), t => new T());
        }
    }

    /// <summary>
    /// 接口参数的编码:Base64(文本) 后接 MD5(文本+密码盐) 的32位校验
    /// </summary>
    public static class InterfaceTool
    {
        /// <summary>
        /// 解出文本,校验不符为空串
        /// </summary>
        public static string DecodeTreeStrinMd5(string value)
        {
            // A value of 32 characters or fewer cannot hold both a payload and the checksum.
            if (string.IsNullOrEmpty(value) || value.Length <= 32) return string.Empty;
            string text = Encoding.UTF8.GetString(Convert.FromBase64String(value.Substring(0, value.Length - 32)));
            // The suffix must match the Md5Helper output exactly, including letter case.
            return Md5Helper.Encrypt(text + CommonConfigManager.Current.WebConfig.Encrypt.PasswordSalt) == value.Substring(value.Length - 32) ? text : string.Empty;
        }
    }

    public static class StringExtensions
    {
        /// <summary>
        /// 在末尾追加 count 个 str
        /// </summary>
        public static string PlusString(this string value, string str, int count)
        {
            var sb = new StringBuilder(value);
            // A count of zero or less leaves the value unchanged, and "ab" with "-" and 3 gives
            // "ab---".
            for (int i = 0; i < count; i++) sb.Append(str);
            return sb.ToString();
        }
    }
}
