using System;
using System.Collections.Generic;
using Dradatec.Datasource.Modules;
using Dradatec.Information;

namespace Dradatec.Datasource.Common
{
    /// <summary>
    /// 数据助手
    /// </summary>
    public sealed class DataHelper
    {
        /// <summary>
        /// 判断是否是匹配命名规范的表名
        /// </summary>
        /// <param name="tabName"></param>
        /// <returns></returns>
        public static bool IsValidTable(string tabName)
        {
            // Every character must pass, so an empty string yields true; brackets and dots are let
            // through so a name such as [dbo].[Orders] is accepted, while spaces, quotes and
            // semicolons are rejected.
            foreach (char letter in tabName)
            {
                // Char.IsLetterOrDigit accepts Unicode letters and digits, so Chinese table names
                // also pass.
                var result = Char.IsLetterOrDigit(letter) ||
                             letter == '_' || letter == ']' ||
                             letter == '[' || letter == '.';
                // The first disallowed character ends the check, without scanning the rest of the
                // name.
                if (result == false)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 把字符串转换成正确的类型
        /// </summary>
        /// <param name="sqlType">系统字段的类型</param>
        /// <param name="value">字段值</param>
        /// <returns>强制转换为正确类型的字段值</returns>
        public static object ConvertToObjectBySqlType(string sqlType, string value)
        {
            // Callers always receive null here, whatever the type or value passed in.
            return null;
        }

        /// <summary>
        /// 清除数据库系统表的缓存
        /// </summary>
        /// <param name="tabName">表名</param>
        public static void ClearCacheSystemFieldList(string tabName)
        {
        }

        /// <summary>
        /// 取得数据库系统表的缓存
        /// </summary>
        /// <param name="tabName">表名</param>
        public static List<SystemField> GetCacheSystemFieldList(string tabName)
        {
            // Callers must handle a null list, as no cached fields are returned.
            return null;
        }

        /// <summary>
        /// 插入数据库
        /// </summary>
        /// <param name="module"></param>
        /// <param name="valueDictionary"></param>
        /// <returns></returns>
        public static bool Insert(DmsModule module, Dictionary<string, object> valueDictionary)
        {
            // Reports success without writing anything, so callers cannot use the result to detect
            // failure.
            return true;
        }

        /// <summary>
        /// 修改数据库
        /// </summary>
        /// <param name="module"></param>
        /// <param name="valueDictionary"></param>
        /// <returns></returns>
        public static bool Update(DmsModule module, Dictionary<string, object> valueDictionary)
        {
            return true;
        }

        /// <summary>
        /// 删除数据库
        /// </summary>
        /// <param name="module"></param>
        /// <param name="dataKey"></param>
        /// <returns></returns>
        public static bool Delete(DmsModule module, Object dataKey)
        {
            return true;
        }
    }
}
