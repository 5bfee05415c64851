/*
 * Reads the current HTTP request's parameters through HttpContext.Current and returns them as
 * strings, integers or JSON-deserialized lists. Form values take precedence over query-string
 * values.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Newtonsoft.Json;

namespace Util.Web
{
    /// <summary>
    /// 当前请求的参数(查询串与表单)
    /// </summary>
    public static class Request
    {
        /// <summary>
        /// Throws if there is no current HttpContext, for example outside a request.
        /// </summary>
        static HttpRequest Current { get { return HttpContext.Current.Request; } }

        /// <summary>
        /// 参数名
        /// </summary>
        public static List<string> GetParamKeys()
        {
            // A name present in both sources appears twice; null keys, which come from values
            // without a name, are dropped.
            return Current.QueryString.AllKeys.Concat( Current.Form.AllKeys ).Where( k => k != null ).ToList();
        }

        /// <summary>
        /// 字符串参数,没有为空串
        /// </summary>
        public static string GetString( string name )
        {
            // When a name is in both the form and the query string, the form value wins.
            return Current.Form[name] ?? Current.QueryString[name] ?? "";
        }

        /// <summary>
        /// 整数参数,没有或无效为0
        /// </summary>
        public static int GetInt( string name )
        {
            int value;
            return int.TryParse( GetString( name ), out value ) ? value : 0;
        }

        /// <summary>
        /// JSON 数组参数转为列表
        /// </summary>
        public static IEnumerable<T> GetList<T>( string name )
        {
            // An absent parameter deserializes to null and becomes an empty list; malformed JSON
            // throws.
            return JsonConvert.DeserializeObject<List<T>>( GetString( name ) ) ?? new List<T>();
        }
    }
}
