/*
 * Maps one table to an entity type that derives from itself. A derived class supplies read and
 * write connection settings, the table name, the column list and the row-to-entity and
 * entity-to-field conversions. From these the base builds SELECT, INSERT, UPDATE, DELETE and COUNT
 * text. Reads use the read configuration and writes the write configuration, each through a fresh
 * DbExecutor disposed after one call unless the caller passes its own. ToSql turns lambda
 * conditions into parameterised SQL, and DbWriteScope lets AddModel and builder deletes be queued
 * per thread and committed together.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using Dapper;
using Util.Database;

namespace Util.Mapping
{
    /// <summary>
    /// 单表映射基类:派生类给出连接配置、表名、字段及行与实体的转换
    /// </summary>
    /// <typeparam name="T">派生的实体类型</typeparam>
    public abstract partial class BaseMapper<T> where T : BaseMapper<T>, new()
    {
        /// <summary>
        /// Column values keyed by name. The dictionary stays null until __Init or the first Set,
        /// and Get treats a null dictionary as having no values.
        /// </summary>
        Dictionary<string, object> _values;

        #region 派生类实现

        /// <summary>
        /// 数据库读配置
        /// </summary>
        protected abstract DbConfig DbReadConfig { get; }

        /// <summary>
        /// 数据库写配置
        /// </summary>
        protected abstract DbConfig DbWriteConfig { get; }

        /// <summary>
        /// 表名
        /// </summary>
        public abstract string TableName { get; }

        /// <summary>
        /// 查询的全部字段
        /// </summary>
        public abstract string AllFields { get; }

        /// <summary>
        /// 读取器当前行转换为实体
        /// </summary>
        protected abstract T ConvertEntity( IDataReader reader );

        /// <summary>
        /// 实体转换为写入的字段
        /// </summary>
        protected abstract List<DbFieldInfo> ConvertFields( T model );

        #endregion

        #region 字段值存取

        /// <summary>
        /// 初始化字段值存储
        /// </summary>
        protected void __Init()
        {
            // Keys compare ignoring case, so Set("Name") and Get("NAME") reach the same entry.
            _values = new Dictionary<string, object>( StringComparer.OrdinalIgnoreCase );
        }

        /// <summary>
        /// 初始化模型为未赋值状态
        /// </summary>
        protected void __InitModel()
        {
            // Clears existing values but keeps the dictionary; before any Set it does nothing.
            _values?.Clear();
        }

        /// <summary>
        /// 取字段值,未赋值时为类型默认值
        /// </summary>
        protected TV Get<TV>( string column )
        {
            return Get( column, default( TV ) );
        }

        /// <summary>
        /// 取字段值,未赋值时为给定默认值
        /// </summary>
        protected TV Get<TV>( string column, TV defaultValue )
        {
            object value;
            // Stored values go through ConvertTo, so a stored DBNull gives default(TV), not
            // defaultValue. Only an absent key yields defaultValue.
            if ( _values != null && _values.TryGetValue( column, out value ) )
                return DbExtensions.ConvertTo<TV>( value );
            return defaultValue;
        }

        /// <summary>
        /// 设置字段值
        /// </summary>
        protected void Set( string column, object value )
        {
            if ( _values == null )
                __Init();
            _values[column] = value;
        }

        #endregion

        #region 数据库访问

        /// <summary>
        /// 本表的数据库访问
        /// </summary>
        protected MapperDataBase DataBase
        {
            // Each access creates a new helper bound to this mapper; the helper holds no
            // connection of its own.
            get { return new MapperDataBase( this ); }
        }

        /// <summary>
        /// 创建写库操作对象
        /// </summary>
        protected DbExecutor CreateDatabase()
        {
            // The caller owns the returned executor and must dispose it; its connection opens on
            // the first statement.
            return new DbExecutor( DbWriteConfig );
        }

        /// <summary>
        /// 本表的数据库访问
        /// </summary>
        protected class MapperDataBase
        {
            readonly BaseMapper<T> _mapper;

            internal MapperDataBase( BaseMapper<T> mapper )
            {
                _mapper = mapper;
            }

            /// <summary>
            /// 逐行读取本表全部记录
            /// </summary>
            public DbCursor Reader()
            {
                var db = new DbExecutor( _mapper.DbReadConfig );
                try
                {
                    // On success the cursor becomes the executor's owner and closes the connection
                    // when disposed. If the query throws, the executor is disposed here so the
                    // connection is not left open.
                    return new DbCursor( db.ExecuteReader( _mapper.SelectSql ), db );
                }
                catch
                {
                    db.Dispose();
                    throw;
                }
            }

            /// <summary>
            /// 执行查询,返回第一行第一列(无结果为null)
            /// </summary>
            public object Reader( Action<DbExecutor> setParams, string sql )
            {
                // Uses the read configuration; setParams may be null.
                using ( var db = new DbExecutor( _mapper.DbReadConfig ) )
                {
                    setParams?.Invoke( db );
                    return db.ExecuteScalar( sql );
                }
            }

            /// <summary>
            /// 在写库执行SQL,返回受影响行数
            /// </summary>
            public int ExecuteSql( string sql, Action<DbExecutor> setParams )
            {
                // Runs in its own executor on the write configuration, so it does not join a
                // transaction opened on another executor.
                using ( var db = new DbExecutor( _mapper.DbWriteConfig ) )
                {
                    setParams?.Invoke( db );
                    return db.ExecuteSql( sql );
                }
            }
        }

        internal string SelectSql
        {
            get
            {
                // 字段写作 "o.ID" 或 ".ID ID" 时以 o 为表别名
                string fields = System.Text.RegularExpressions.Regex.Replace( AllFields, @"(^|,)\s*\.", "$1o." );
                // Leading dots become the alias o, and " o" is appended only if some field starts
                // with o.. For example, ".ID ID, .Name" gives "SELECT o.ID ID,o.Name FROM t o",
                // while "ID,Name" gives "SELECT ID,Name FROM t".
                return "SELECT " + fields + " FROM " + TableName + ( System.Text.RegularExpressions.Regex.IsMatch( fields, @"(^|,)o\." ) ? " o" : "" );
            }
        }

        /// <summary>
        /// Opens a read executor for this call only and replaces its parameters with pms before
        /// converting each row through ConvertEntity.
        /// </summary>
        internal List<T> ReadList( string sql, DynamicParameters pms )
        {
            using ( var db = new DbExecutor( DbReadConfig ) )
            {
                db.Params = pms;
                return db.Reader( sql, ConvertEntity );
            }
        }

        internal object ReadScalar( string sql, DynamicParameters pms )
        {
            using ( var db = new DbExecutor( DbReadConfig ) )
            {
                db.Params = pms;
                return db.ExecuteScalar( sql );
            }
        }

        /// <summary>
        /// Uses the caller's executor, connection, transaction and current parameters, and leaves
        /// disposal to the caller.
        /// </summary>
        internal List<T> ReadList( DbExecutor db, string sql )
        {
            return db.Reader( sql, ConvertEntity );
        }

        /// <summary>
        /// Each call gets its own write executor with no transaction, apart from any executor a
        /// caller holds.
        /// </summary>
        int WriteSql( string sql, DynamicParameters pms )
        {
            using ( var db = new DbExecutor( DbWriteConfig ) )
            {
                db.Params = pms;
                return db.ExecuteSql( sql );
            }
        }

        #endregion

        #region 增删查

        string BuildInsert( T model, DynamicParameters pms )
        {
            // Parameters are named by position (f0, f1, …), so column names never have to be valid
            // parameter names. Fields Title and Hits, quoted by SqlQuery.Quote and shown here as
            // <Title> and <Hits>, give (<Title>,<Hits>) VALUES (@f0,@f1).
            var fields = ConvertFields( model );
            var cols = new StringBuilder();
            var vals = new StringBuilder();
            for ( int i = 0; i < fields.Count; i++ )
            {
                var f = fields[i];
                string name = "f" + i;
                cols.Append( i == 0 ? "" : "," ).Append( SqlQuery.Quote( f.Name ) );
                vals.Append( i == 0 ? "@" : ",@" ).Append( name );
                // A Size of 0 passes no size, and a null Type leaves Dapper to infer the type from
                // the value.
                pms.Add( name, f.Value, f.Type, size: f.Size > 0 ? f.Size : (int?)null );
            }
            return "INSERT INTO " + TableName + " (" + cols + ") VALUES (" + vals + ")";
        }

        /// <summary>
        /// 插入当前实体,返回受影响行数
        /// </summary>
        public int Insert()
        {
            using ( var db = CreateDatabase() )
                return Insert( db );
        }

        /// <summary>
        /// 用给定的操作对象插入当前实体,返回受影响行数(0为失败)
        /// </summary>
        public int Insert( DbExecutor db )
        {
            var pms = new DynamicParameters();
            string sql = BuildInsert( (T)this, pms );
            // Any parameters already on db are replaced, so a caller sharing an executor cannot
            // rely on earlier ones.
            db.Params = pms;
            return db.ExecuteSql( sql );
        }

        /// <summary>
        /// 用给定的操作对象按主键更新当前实体的字段,返回受影响行数
        /// </summary>
        public int Update( DbExecutor db, string key = "ID" )
        {
            var pms = new DynamicParameters();
            var sets = new List<string>();
            // The key field is left out of SET by name, ignoring case. Fields ID, Title and Hits
            // with key ID give SET <Title> = @f0,<Hits> = @f1 WHERE <ID> = @k.
            foreach ( var f in ConvertFields( (T)this ) )
            {
                if ( string.Equals( f.Name, key, StringComparison.OrdinalIgnoreCase ) )
                    continue;
                string name = "f" + sets.Count;
                sets.Add( SqlQuery.Quote( f.Name ) + " = @" + name );
                pms.Add( name, f.Value, f.Type, size: f.Size > 0 ? f.Size : (int?)null );
            }
            // The key value is read by reflection from a public property whose name equals key
            // exactly, including case.
            pms.Add( "k", GetType().GetProperty( key ).GetValue( this, null ) );
            db.Params = pms;
            return db.ExecuteSql( "UPDATE " + TableName + " SET " + string.Join( ",", sets ) + " WHERE " + SqlQuery.Quote( key ) + " = @k" );
        }

        /// <summary>
        /// 按主键ID更新当前实体,返回受影响行数
        /// </summary>
        public int Update()
        {
            using ( var db = CreateDatabase() )
                return Update( db );
        }

        /// <summary>
        /// 添加实体:在 DbWriteScope 中时随提交一并写入(字段值在此刻取定),否则立即插入
        /// </summary>
        public void AddModel( T model )
        {
            var pms = new DynamicParameters();
            // The SQL and parameter values are fixed now, so later changes to model do not affect
            // a queued insert.
            string sql = BuildInsert( model, pms );
            // Inside an open DbWriteScope on this thread the insert waits for DbWriteScope.Commit;
            // otherwise it runs at once.
            if ( DbWriteScope.IsOpen )
                DbWriteScope.Add( DbWriteConfig, sql, pms );
            else
                WriteSql( sql, pms );
        }

        /// <summary>
        /// 按主键ID取实体,不存在为null
        /// </summary>
        public T GetModelByID( object id )
        {
            var pms = new DynamicParameters();
            pms.Add( "ID", id );
            // No LIMIT is added; every matching row is read and the first is returned, or null if
            // none match.
            return ReadList( SelectSql + " WHERE `ID` = @ID", pms ).FirstOrDefault();
        }

        /// <summary>
        /// 条件查询
        /// </summary>
        public SqlQuery<T> Query( SqlCondition condition )
        {
            return new SqlQuery<T>( this, condition );
        }

        /// <summary>
        /// 执行构建的查询
        /// </summary>
        public List<T> GetList( SqlBuilder builder )
        {
            // Runs on the read configuration with the builder's collected parameters, so list
            // values expand for IN @list.
            return ReadList( builder.Sql, builder.Params );
        }

        /// <summary>
        /// 取本表删除条件构建器:追加 "WHERE ..." 或 " AND ..." 形式的条件
        /// </summary>
        public SqlBuilder GetDeleteBuilder()
        {
            // The builder starts empty and carries no table; Delete(SqlBuilder) supplies the
            // DELETE FROM part.
            return new SqlBuilder();
        }

        /// <summary>
        /// 按构建的条件删除本表记录,返回删除行数(在 DbWriteScope 中时随提交一并删除,返回0)。条件以 AND 开头时作为首个条件处理
        /// </summary>
        public int Delete( SqlBuilder builder )
        {
            string where = builder.Sql.Trim();
            // A leading AND, in any case, is turned into WHERE, so "AND Type = @t" gives "DELETE
            // FROM t WHERE Type = @t". An empty builder gives a DELETE with no WHERE, which
            // removes every row.
            if ( where.StartsWith( "AND ", StringComparison.OrdinalIgnoreCase ) )
                where = "WHERE " + where.Substring( 4 );
            string sql = "DELETE FROM " + TableName + ( where.Length > 0 ? " " + where : "" );
            if ( DbWriteScope.IsOpen )
            {
                DbWriteScope.Add( DbWriteConfig, sql, builder.Params );
                // Queued deletes report 0 because they have not run yet; DbWriteScope.Commit
                // returns the real count.
                return 0;
            }
            return WriteSql( sql, builder.Params );
        }

        /// <summary>
        /// 查询单值
        /// </summary>
        public TV Scalar<TV>( string sql )
        {
            // No parameters are passed, so any values must be written inside sql; a null result
            // gives default(TV).
            return DbExtensions.ConvertTo<TV>( ReadScalar( sql, new DynamicParameters() ) );
        }

        /// <summary>
        /// 是否存在满足条件的记录。条件支持实体属性与值的 ==、!=、&gt;、&gt;=、&lt;、&lt;= 比较及 &amp;&amp;、||、!
        /// </summary>
        public bool ExistsByWhere( Expression<Func<T, bool>> where )
        {
            var pms = new DynamicParameters();
            int n = 0;
            // Only whether a row exists matters: ReadScalar gives null when none match.
            string sql = "SELECT 1 FROM " + TableName + " WHERE " + ToSql( where.Body, pms, ref n ) + " LIMIT 1";
            return ReadScalar( sql, pms ) != null;
        }

        /// <summary>
        /// 满足条件的第一条记录,没有为null。条件写法同 ExistsByWhere
        /// </summary>
        public T FirstOrDefault( Expression<Func<T, bool>> where )
        {
            var pms = new DynamicParameters();
            int n = 0;
            return ReadList( SelectSql + " WHERE " + ToSql( where.Body, pms, ref n ) + " LIMIT 1", pms ).FirstOrDefault();
        }

        /// <summary>
        /// 按条件计数
        /// </summary>
        /// <param name="whereSql">条件(不含WHERE,可为空)</param>
        /// <param name="pms">参数</param>
        public int GetCount( string whereSql, DbParamCollection pms )
        {
            // COUNT(*) is narrowed with Convert.ToInt32, which throws if the count exceeds the int
            // range.
            return Convert.ToInt32( ReadScalar( "SELECT COUNT(*) FROM " + TableName + Where( whereSql ), ToParams( pms ) ) );
        }

        /// <summary>
        /// 按条件及排序取实体列表
        /// </summary>
        /// <param name="whereSql">条件(不含WHERE,可为空)</param>
        /// <param name="pms">参数</param>
        /// <param name="orderBy">排序字段</param>
        public List<T> GetEntitys( string whereSql, DbParamCollection pms, params OrderByField[] orderBy )
        {
            string sql = SelectSql + Where( whereSql );
            if ( orderBy != null && orderBy.Length > 0 )
                sql += " ORDER BY " + string.Join( ",", orderBy.Select( o => SqlQuery.Quote( o.Name ) + ( o.IsDesc ? " DESC" : " ASC" ) ) );
            return ReadList( sql, ToParams( pms ) );
        }

        /// <summary>
        /// 按主键ID取实体;参数为匿名对象时按其各属性相等取第一条。不存在为null
        /// </summary>
        public T Find( object idOrConditions )
        {
            // Null, strings and primitives such as int or long are treated as an ID. Any other
            // object is read property by property, so new { Type = 2, State = 1 } gives WHERE
            // <Type> = @Type AND <State> = @State LIMIT 1.
            if ( idOrConditions == null || idOrConditions is string || idOrConditions.GetType().IsPrimitive )
                return GetModelByID( idOrConditions );
            var pms = new DynamicParameters();
            var where = new List<string>();
            foreach ( var p in idOrConditions.GetType().GetProperties() )
            {
                where.Add( SqlQuery.Quote( p.Name ) + " = @" + p.Name );
                pms.Add( p.Name, p.GetValue( idOrConditions, null ) );
            }
            return ReadList( SelectSql + Where( string.Join( " AND ", where ) ) + " LIMIT 1", pms ).FirstOrDefault();
        }

        /// <summary>
        /// 在写库执行SQL(参数为匿名对象,列表值可用于 IN @list),返回受影响行数
        /// </summary>
        public int Execute( string sql, object anonymousParams )
        {
            // A DbParamCollection passed as object is detected and converted here; any other
            // object becomes Dapper parameters built from its properties.
            var pms = anonymousParams as DbParamCollection;
            return WriteSql( sql, pms != null ? ToParams( pms ) : new DynamicParameters( anonymousParams ) );
        }

        /// <summary>
        /// 在写库执行SQL,返回受影响行数
        /// </summary>
        public int Execute( string sql, DbParamCollection pms )
        {
            return WriteSql( sql, ToParams( pms ) );
        }

        /// <summary>
        /// 在一个事务中依次执行多组 SQL 与参数(sql1, pms1, sql2, pms2, ...),返回受影响行数合计
        /// </summary>
        public int Execute( params object[] sqlAndParams )
        {
            var batch = new List<DbParamInfo>();
            // Arguments are read in pairs. A missing or non-DbParamCollection second item means no
            // parameters, so ("sql1", p1, "sql2") runs sql2 without any. With exactly two
            // arguments, overload resolution picks one of the two overloads above instead.
            for ( int i = 0; i < sqlAndParams.Length; i += 2 )
                batch.Add( new DbParamInfo( (string)sqlAndParams[i], i + 1 < sqlAndParams.Length ? sqlAndParams[i + 1] as DbParamCollection : null ) );
            return ExecuteBatch( batch );
        }

        /// <summary>
        /// 在一个事务中执行批量SQL,全部成功返回true
        /// </summary>
        public bool BatchExecute( List<DbParamInfo> batch )
        {
            // Returns true when no statement throws; a failure arrives as the exception, not as
            // false.
            ExecuteBatch( batch );
            return true;
        }

        int ExecuteBatch( List<DbParamInfo> batch )
        {
            int count = 0;
            using ( var db = CreateDatabase() )
            {
                // All items share one transaction. If any statement throws, Commit is skipped and
                // disposing the executor rolls back the earlier statements.
                db.BeginTransaction();
                foreach ( var item in batch )
                {
                    // Each item gets a fresh parameter set, so names from one statement do not
                    // carry into the next.
                    db.Params = ToParams( item.Params );
                    count += db.ExecuteSql( item.Sql );
                }
                db.Commit();
            }
            return count;
        }

        static string Where( string whereSql )
        {
            // A blank or whitespace-only condition adds nothing, so GetCount("", null) counts
            // every row.
            return string.IsNullOrWhiteSpace( whereSql ) ? "" : " WHERE " + whereSql;
        }

        static DynamicParameters ToParams( DbParamCollection pms )
        {
            var result = new DynamicParameters();
            if ( pms != null )
                foreach ( var p in pms )
                    result.Add( p.Key, p.Value.Value ?? DBNull.Value, p.Value.Type, size: p.Value.Size > 0 ? p.Value.Size : (int?)null );
            return result;
        }

        static string ToSql( Expression e, DynamicParameters pms, ref int n )
        {
            // Conversions are unwrapped, so comparisons the compiler casts, such as on enum or
            // nullable members, reach the column underneath.
            if ( e.NodeType == ExpressionType.Convert || e.NodeType == ExpressionType.ConvertChecked )
                return ToSql( ( (UnaryExpression)e ).Operand, pms, ref n );
            if ( e.NodeType == ExpressionType.Not )
                return "NOT (" + ToSql( ( (UnaryExpression)e ).Operand, pms, ref n ) + ")";
            string column = ColumnOf( e );
            // A bare bool member becomes a test for 1: m => m.IsActive gives <IsActive> = 1, and
            // !m.IsActive gives NOT (<IsActive> = 1).
            if ( column != null )
                return column + " = 1";
            var b = e as BinaryExpression;
            if ( b == null )
                throw new NotSupportedException( "不支持的条件: " + e );
            if ( b.NodeType == ExpressionType.AndAlso || b.NodeType == ExpressionType.OrElse )
                return "(" + ToSql( b.Left, pms, ref n ) + ( b.NodeType == ExpressionType.AndAlso ? " AND " : " OR " ) + ToSql( b.Right, pms, ref n ) + ")";
            string op;
            switch ( b.NodeType )
            {
                case ExpressionType.Equal: op = "="; break;
                case ExpressionType.NotEqual: op = "<>"; break;
                case ExpressionType.GreaterThan: op = ">"; break;
                case ExpressionType.GreaterThanOrEqual: op = ">="; break;
                case ExpressionType.LessThan: op = "<"; break;
                case ExpressionType.LessThanOrEqual: op = "<="; break;
                default: throw new NotSupportedException( "不支持的条件: " + e );
            }
            Expression valueSide = b.Right;
            column = ColumnOf( b.Left );
            // When the property is on the right, the operator is mirrored: 18 < m.Age gives <Age>
            // > @e0, while = and <> stay unchanged.
            if ( column == null )
            {
                column = ColumnOf( b.Right );
                valueSide = b.Left;
                if ( op.StartsWith( ">" ) ) op = "<" + op.Substring( 1 );
                else if ( op.StartsWith( "<" ) && op != "<>" ) op = ">" + op.Substring( 1 );
            }
            if ( column == null )
                throw new NotSupportedException( "条件须比较实体属性: " + e );
            // The value side is compiled and run here, so captured variables are read at the
            // moment the SQL is built.
            object value = Expression.Lambda( valueSide ).Compile().DynamicInvoke();
            if ( value == null && ( op == "=" || op == "<>" ) )
                return column + ( op == "=" ? " IS NULL" : " IS NOT NULL" );
            string name = "e" + n++;
            pms.Add( name, value );
            return column + " " + op + " @" + name;
        }

        static string ColumnOf( Expression e )
        {
            while ( e.NodeType == ExpressionType.Convert || e.NodeType == ExpressionType.ConvertChecked )
                e = ( (UnaryExpression)e ).Operand;
            var m = e as MemberExpression;
            // Only members read straight from the lambda parameter count as columns; m.Owner.Name
            // or a captured field does not.
            return m != null && m.Expression is ParameterExpression ? SqlQuery.Quote( m.Member.Name ) : null;
        }

        #endregion
    }

    /// <summary>
    /// 写入工作单元(按线程):Begin 后 AddModel 与 Delete 的写入暂存,Commit 时按连接在事务中执行
    /// </summary>
    public static class DbWriteScope
    {
        /// <summary>
        /// Each thread has its own queue, and null means no scope is open.
        /// </summary>
        [ThreadStatic]
        static List<Tuple<DbConfig, string, DynamicParameters>> _pending;

        /// <summary>
        /// 是否已开始
        /// </summary>
        public static bool IsOpen
        {
            get { return _pending != null; }
        }

        /// <summary>
        /// 开始(丢弃未提交的暂存)
        /// </summary>
        public static void Begin()
        {
            // Replaces any queue already open and drops its uncommitted writes.
            _pending = new List<Tuple<DbConfig, string, DynamicParameters>>();
        }

        internal static void Add( DbConfig config, string sql, DynamicParameters pms )
        {
            // Callers check IsOpen first; with no open scope the list is null.
            _pending.Add( Tuple.Create( config, sql, pms ) );
        }

        /// <summary>
        /// 提交暂存的写入,返回受影响行数
        /// </summary>
        public static int Commit()
        {
            var pending = _pending;
            // The scope is closed before anything runs, so it stays closed even if a statement
            // throws, and the queued writes are then lost.
            _pending = null;
            int count = 0;
            if ( pending == null )
                return count;
            // Writes are grouped by connection string, in the order each string first appears,
            // with one executor and transaction per group. A failure in a later group leaves
            // earlier groups committed.
            foreach ( var group in pending.GroupBy( p => p.Item1.ConnectionString ) )
            {
                using ( var db = new DbExecutor( group.First().Item1 ) )
                {
                    db.BeginTransaction();
                    foreach ( var item in group )
                    {
                        db.Params = item.Item3;
                        count += db.ExecuteSql( item.Item2 );
                    }
                    db.Commit();
                }
            }
            return count;
        }
    }
}
