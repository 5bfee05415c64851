/*
 * Reads the rows of a module's dynamic data table into dictionaries keyed by column name, ignoring
 * case, and deletes module rows by key. Rows builds the SELECT from a table name that is checked
 * and quoted, adds an optional filter on one column with the value bound as a parameter, and
 * passes it to Read, which runs it on the read connection. Delete first checks that the module
 * exists and allows deletion, then removes the keys one by one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dapper;
using Util.Database;
using Util.Mapping;
using Dradatec.Datasource.Common;
using Dradatec.Datasource.Config;
using Dradatec.Datasource.Modules;

namespace Dradatec.Datasource.Database
{
    /// <summary>
    /// 模块数据的读取与删除
    /// </summary>
    public class DataController
    {
        /// <summary>
        /// A single shared instance; the class holds no state, so calls through it are independent.
        /// </summary>
        public static DataController Instance { get; } = new DataController();

        /// <summary>
        /// 模块数据表的行(列名到值),可按一列的值筛选;orderBy 为排序子句
        /// </summary>
        public List<Dictionary<string, object>> Rows( DmsModule module, string orderBy, string column = null, object value = null )
        {
            // The table name is checked by DataHelper before it is put into SQL text, and an
            // ArgumentException is thrown otherwise.
            if ( !DataHelper.IsValidTable( module.TabName ) )
                throw new ArgumentException( "表名不符合命名规范:" + module.TabName );
            var pms = new DynamicParameters();
            string sql = "SELECT * FROM " + SqlQuery.Quote( module.TabName );
            if ( column != null )
            {
                sql += " WHERE " + SqlQuery.Quote( column ) + " = @v";
                pms.Add( "v", value );
            }
            // orderBy is appended exactly as given after ORDER BY; null or empty leaves the clause
            // out, so the row order is whatever the database returns.
            return Read( sql + ( string.IsNullOrEmpty( orderBy ) ? "" : " ORDER BY " + orderBy ), pms );
        }

        /// <summary>
        /// 执行查询,各行为列名到值的字典
        /// </summary>
        public List<Dictionary<string, object>> Read( string sql, DynamicParameters pms )
        {
            var list = new List<Dictionary<string, object>>();
            using ( var db = new DbExecutor( CoreConfig.GetDbReadConfig() ) )
            {
                db.Params = pms;
                using ( var reader = db.ExecuteReader( sql ) )
                    while ( reader.Read() )
                    {
                        // Keys ignore case, so callers can use "ID" or "id" alike. If two columns
                        // share a name differing only by case, the later one overwrites the
                        // earlier. DBNull values are stored as null.
                        var row = new Dictionary<string, object>( StringComparer.OrdinalIgnoreCase );
                        for ( int i = 0; i < reader.FieldCount; i++ )
                            row[reader.GetName( i )] = reader.IsDBNull( i ) ? null : reader.GetValue( i );
                        list.Add( row );
                    }
            }
            return list;
        }

        /// <summary>
        /// 按主键删除模块数据
        /// </summary>
        public ReadIntermediaryResponse Delete( ReadIntermediaryService service, int moduleID, List<string> keys )
        {
            var module = new DmsModule().GetModelByID( moduleID );
            if ( module == null )
                return new ReadIntermediaryResponse { Message = "模块不存在" };
            if ( !module.IsCanDelete )
                return new ReadIntermediaryResponse { Message = "当前模块不允许删除数据" };
            // Each key is deleted separately and counted when DataHelper.Delete returns true. For
            // example, three keys of which two exist give count 2 and "成功删除2条数据". An empty key
            // list gives count 0 and the "数据不存在" message.
            int count = keys.Count( k => DataHelper.Delete( module, k ) );
            return new ReadIntermediaryResponse { Success = count > 0, Message = count > 0 ? "成功删除" + count + "条数据" : "数据不存在" };
        }
    }
}
