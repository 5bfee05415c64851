/*
 * Splits the query part of a URL string into decoded name-value pairs.
 */
using System.Collections.Generic;
using System.Web;

namespace Util.Common
{
    /// <summary>
    /// URL 查询串参数
    /// </summary>
    public class UrlParameter
    {
        private readonly string url;

        public UrlParameter(string url)
        {
            this.url = url ?? string.Empty;
        }
        /// <summary>
        /// "?"之后的各参数(名 - 解码后的值)
        /// </summary>
        public Dictionary<string, string> GetParamDictionary()
        {
            var dic = new Dictionary<string, string>();
            // Without a '?', IndexOf gives -1, so the whole string is parsed as the query.
            string query = url.Substring(url.IndexOf('?') + 1);
            foreach (string pair in query.Split('&'))
            {
                if (pair.Length == 0) continue;
                int i = pair.IndexOf('=');
                // Only the first '=' splits, and a repeated name keeps its last value:
                // "a=1&b&a=x=y" gives a as "x=y" and b as "".
                dic[HttpUtility.UrlDecode(i < 0 ? pair : pair.Substring(0, i))] = i < 0 ? string.Empty : HttpUtility.UrlDecode(pair.Substring(i + 1));
            }
            return dic;
        }
    }
}
