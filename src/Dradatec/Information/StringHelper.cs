/*
 * Static helpers that compute a ceiling page count for paging and join strings with a separator.
 */
using System.Collections.Generic;

namespace Dradatec.Information
{
    /// <summary>
    /// 字符串与分页计算助手
    /// </summary>
    public static class StringHelper
    {
        /// <summary>
        /// 总页数
        /// </summary>
        public static int PageCount(int recordCount, int pageSize)
        {
            // Ceiling division: 21 records at 10 per page gives (21 + 9) / 10 = 3, and a pageSize
            // of 0 or less returns 0 pages instead of dividing by zero.
            return pageSize <= 0 ? 0 : (recordCount + pageSize - 1) / pageSize;
        }

        /// <summary>
        /// 以分隔符连接各项
        /// </summary>
        public static string Join(this IEnumerable<string> values, string separator)
        {
            return string.Join(separator, values);
        }
    }
}
