/*
 * Reads column metadata for a table from information_schema, caches it per table name, and
 * performs single-row insert, update and delete statements against a module's table. Insert,
 * Update and Delete build SQL with quoted names and positional placeholders @p0, @p1… plus @k for
 * the primary key, then hand off to Execute. Execute binds values in the dictionary's enumeration
 * order and checks the table name before anything is sent. The cache key built in
 * GetCacheSystemFieldList must match the one removed in ClearCacheSystemFieldList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dapper;
using Util.Database;
using Util.Mapping;
using Dradatec.Datasource.Config;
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
            // An empty name passes, because the loop never runs and the method returns true.
            foreach (char letter in tabName)
            {
                // Char.IsLetterOrDigit also accepts non-ASCII letters; brackets and dots are
                // allowed so bracketed or schema-qualified names pass.
                var result = Char.IsLetterOrDigit(letter) ||
                             letter == '_' || letter == ']' ||
                             letter == '[' || letter == '.';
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
            // Both null and "" become a database null before any type is checked.
            if (string.IsNullOrEmpty(value)) return null;
            // Matching is case-sensitive, so "INT" falls to the default branch and stays a string.
            switch (sqlType)
            {
                // For example, ("int", "42") yields 42L; a non-numeric value throws
                // FormatException.
                case "tinyint": case "smallint": case "mediumint": case "int": case "bigint": return long.Parse(value);
                case "decimal": case "float": case "double": return decimal.Parse(value);
                case "date": case "datetime": case "timestamp": return DateTime.Parse(value);
                // Any type not listed, such as varchar, returns the input string unchanged.
                default: return value;
            }
        }

        /// <summary>
        /// 清除数据库系统表的缓存
        /// </summary>
        /// <param name="tabName">表名</param>
        public static void ClearCacheSystemFieldList(string tabName)
        {
            Util.Cache.Cache.Remove("dms.fields." + tabName);
        }

        /// <summary>
        /// 取得数据库系统表的缓存
        /// </summary>
        /// <param name="tabName">表名</param>
        public static List<SystemField> GetCacheSystemFieldList(string tabName)
        {
            // The factory only runs when the key is absent, so schema changes stay invisible until
            // ClearCacheSystemFieldList is called.
            return Util.Cache.Cache.Get("dms.fields." + tabName, () =>
            {
                using (var db = new DbExecutor(CoreConfig.GetDbReadConfig()))
                {
                    db.Params = new DynamicParameters(new { tabName });
                    // LEAST caps the length so Convert.ToInt32 cannot overflow; a
                    // 4294967295-length column reads as 2147483647, and non-character columns read
                    // 0 through IFNULL.
                    return db.Reader("SELECT COLUMN_NAME, DATA_TYPE, LEAST(IFNULL(CHARACTER_MAXIMUM_LENGTH, 0), 2147483647) LEN, EXTRA FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = @tabName ORDER BY ORDINAL_POSITION",
                        r => new SystemField { Name = r["COLUMN_NAME"].ToString(), Type = r["DATA_TYPE"].ToString(), Length = Convert.ToInt32(r["LEN"]), IsIdentity = r["EXTRA"].ToString().Contains("auto_increment") });
                }
            });
        }

        /// <summary>
        /// 插入数据库
        /// </summary>
        /// <param name="module"></param>
        /// <param name="valueDictionary"></param>
        /// <returns></returns>
        public static bool Insert(DmsModule module, Dictionary<string, object> valueDictionary)
        {
            var cols = valueDictionary.Keys.ToList();
            // Placeholders follow key order, so {name, age} becomes (name, age) VALUES (@p0, @p1),
            // matching how Execute numbers values.
            return Execute(module, "INSERT INTO " + SqlQuery.Quote(module.TabName) + " (" + string.Join(",", cols.Select(SqlQuery.Quote)) + ") VALUES (" + string.Join(",", cols.Select((c, i) => "@p" + i)) + ")", valueDictionary, null);
        }

        /// <summary>
        /// 修改数据库
        /// </summary>
        /// <param name="module"></param>
        /// <param name="valueDictionary"></param>
        /// <returns></returns>
        public static bool Update(DmsModule module, Dictionary<string, object> valueDictionary)
        {
            var cols = valueDictionary.Keys.Where(c => !c.Equals(module.PrimaryKey, StringComparison.OrdinalIgnoreCase)).ToList();
            // A new dictionary is built from cols so the @p indexes match the SET order.
            return Execute(module, "UPDATE " + SqlQuery.Quote(module.TabName) + " SET " + string.Join(",", cols.Select((c, i) => SqlQuery.Quote(c) + " = @p" + i)) + " WHERE " + SqlQuery.Quote(module.PrimaryKey) + " = @k",
                cols.ToDictionary(c => c, c => valueDictionary[c]), valueDictionary[module.PrimaryKey]);
        }

        /// <summary>
        /// 删除数据库
        /// </summary>
        /// <param name="module"></param>
        /// <param name="dataKey"></param>
        /// <returns></returns>
        public static bool Delete(DmsModule module, Object dataKey)
        {
            // The empty dictionary means only @k is bound.
            return Execute(module, "DELETE FROM " + SqlQuery.Quote(module.TabName) + " WHERE " + SqlQuery.Quote(module.PrimaryKey) + " = @k", new Dictionary<string, object>(), dataKey);
        }

        /// <summary>
        /// 在模块的数据表上执行(值依次为参数 p0..,键值为 k),有行受影响为 true
        /// </summary>
        static bool Execute(DmsModule module, string sql, Dictionary<string, object> values, object dataKey)
        {
            // This check runs before any connection is opened, so a rejected name throws without
            // touching the database.
            if (!IsValidTable(module.TabName))
                throw new ArgumentException("表名不符合命名规范:" + module.TabName);
            var pms = new DynamicParameters();
            int i = 0;
            foreach (var v in values.Values) pms.Add("p" + i++, v);
            // @k is always bound, even for INSERT, where it goes unused.
            pms.Add("k", dataKey);
            using (var db = new DbExecutor(CoreConfig.GetDbWriteConfig()))
            {
                db.Params = pms;
                // Returns false when no row matched, for example when updating a key that does not
                // exist.
                return db.ExecuteSql(sql) > 0;
            }
        }
    }
}
