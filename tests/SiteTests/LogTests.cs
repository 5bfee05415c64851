/*
 * Writes log rows through LogManager.DbLogWrite and reads them back with MisLog.Query. It checks
 * the stored fields, the operator and date filters, and that a long message is stored cut to 1000
 * characters.
 */
using System;
using System.Collections.Generic;
using Dradatec.Information.Modules;
using Dradatec.WebFrame;
using Util.Mapping;
using Xunit;

namespace SiteTests
{
    /// <summary>The operation log: LogManager writes mis_log rows, MisLog.Query reads them back as the log screen does.</summary>
    public class LogTests
    {
        /// <summary>
        /// Returns one operator's rows whose DatCreate lies strictly between one second past
        /// midnight of day and one second before the next midnight, newest first. A row written
        /// within those edge seconds falls outside.
        /// </summary>
        static List<MisLog> Rows(string oper, DateTime day)
        {
            var condition = new SqlCondition();
            condition.Append(SqlCompareType.Greater, "DatCreate", day.AddSeconds(1));
            condition.Append(SqlCompareType.Less, "DatCreate", day.AddDays(1).AddSeconds(-1));
            condition.Append("Oper", oper);
            var query = new MisLog().Query(condition);
            query.SortDesc("DatCreate");
            return query.ToList(20, 1, query.ToCount());
        }

        [Fact]
        public void DbLogWrite_RowsComeBackByOperatorAndDate_LongTextCut()
        {
            // Unique operator names keep rows from earlier runs out of the results.
            string first = "甲" + Guid.NewGuid().ToString("N").Substring(0, 8), second = "乙" + Guid.NewGuid().ToString("N").Substring(0, 8);
            LogManager.DbLogWrite("登录", "登录成功", "/Main/Login", first);
            LogManager.DbLogWrite("操作", new string('长', 1200), "/Main/Login", second);

            var row = Assert.Single(Rows(first, DateTime.Today));
            Assert.Equal("登录成功", row.LogInfo);
            Assert.Equal("操作", row.LogSign);
            // The 1200-character message comes back 1000 characters long.
            Assert.Equal(1000, Assert.Single(Rows(second, DateTime.Today)).LogInfo.Length);
            // A day three days earlier holds none of today's rows.
            Assert.Empty(Rows(first, DateTime.Today.AddDays(-3)));
        }
    }
}
