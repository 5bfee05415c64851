using System;
using System.Collections.Specialized;

namespace Dradatec.WebapiRefer
{
    /// <summary>
    /// Cookie 对象模型
    /// </summary>
    public class WebApiCookie
    {
        /// <summary>
        /// Cookie名
        /// </summary>
        public string CookieName { get; set; }

        /// <summary>
        /// Cookie值
        /// </summary>
        public string CookieValue { get; set; }

        /// <summary>
        /// Cookie 以键值对保存的集合
        /// </summary>
        public NameValueCollection CookieNameValues { get; set; }

        /// <summary>
        /// 过期时间
        /// </summary>
        public Nullable<DateTimeOffset> Expires { get; set; }

        /// <summary>
        /// Cookie所在域
        /// </summary>
        public string Domain { get; set; }

        /// <summary>
        /// Plain backing field for Path; reads and writes pass through unchanged, so Path behaves
        /// like the auto-properties around it and starts as null.
        /// </summary>
        private string path;

        /// <summary>
        /// Cookie所在路径
        /// </summary>
        public string Path { get { return path; } set { path = value; } }
    }
}
