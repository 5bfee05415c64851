/*
 * Writes one pipe-separated line per sub-operation to the SubController log. For module "User",
 * action "Del" and key "ID" with long, the line is "User|Del|ID(Int64)|info|sql".
 */
using Util.Common;

namespace Util.Logs
{
    /// <summary>
    /// 子操作记录
    /// </summary>
    public static class SubController
    {
        /// <summary>
        /// 记录一次子操作(模块、动作、主键列、说明及执行的SQL)到文件日志 "SubController"
        /// </summary>
        /// <typeparam name="TKey">主键类型</typeparam>
        public static void AddSubController<TKey>( string sql, string keyColumn, string module, string action, string info )
        {
            Logger.WriteLine( module + "|" + action + "|" + keyColumn + "(" + typeof( TKey ).Name + ")|" + info + "|" + sql, "SubController" );
        }
    }
}
