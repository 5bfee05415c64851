/*
 * 控制器的数据命令:在 Dradatec.Information.Modules 的模块(Util.Mapping.BaseMapper<T>)上做查询、计数、增改、按键读取与执行 SQL。
 * Excute 的参数依次名为 @Value0、@Value1 …;CommandTransaction 在一个连接的事务中执行同类操作。
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Util.Database;
using Util.Mapping;

namespace Dradatec.Data.Command
{
    /// <summary>
    /// 数据命令
    /// </summary>
    public class CommandBuilder
    {
        /// <summary>
        /// 在操作对象上执行(无事务时每次一个连接)
        /// </summary>
        protected virtual TR Run<TR>( Func<DbExecutor, TR> action )
        {
            // Each call opens and disposes its own executor, so consecutive operations share
            // neither a connection nor a transaction. CommandTransaction overrides this to reuse
            // one executor.
            using ( var db = new DbExecutor( InformationDb ) )
                return action( db );
        }

        /// <summary>
        /// 信息库连接
        /// </summary>
        internal static DbConfig InformationDb
        {
            get { return Dradatec.Information.InformationDbConfig.Config; }
        }

        /// <summary>
        /// 查询全表
        /// </summary>
        public IQueryable<T> Select<T>() where T : BaseMapper<T>, new()
        {
            var mapper = new T();
            // The whole table is read into memory before AsQueryable, so any later Where or Count
            // runs as LINQ to Objects over every row, not as SQL.
            return Run( db => mapper.ReadList( db, mapper.SelectSql ) ).AsQueryable();
        }

        /// <summary>
        /// 按条件计数
        /// </summary>
        public int Count<T>( Expression<Func<T, bool>> where ) where T : BaseMapper<T>, new()
        {
            // The expression is compiled and evaluated in memory against all rows that Select<T>
            // loaded.
            return Select<T>().Count( where );
        }

        /// <summary>
        /// 按主键ID读取,不存在为null
        /// </summary>
        public T LoadByKey<T>( long id ) where T : BaseMapper<T>, new()
        {
            // @ID is bound before the read. A fresh T supplies both the mapper and its SELECT
            // text, and the WHERE is appended to that text.
            return Run( db => { db.CreateInParam( "ID", id ); return new T().ReadList( db, new T().SelectSql + " WHERE `ID` = @ID" ).FirstOrDefault(); } );
        }

        /// <summary>
        /// 按项目与标识读取,不存在为null
        /// </summary>
        public T Load<T>( int projectId, string flag ) where T : BaseMapper<T>, new()
        {
            // Both parameters are bound first. LIMIT 1 together with FirstOrDefault returns at
            // most one row, or null when nothing matches.
            return Run( db => { db.CreateInParam( "ProjectID", projectId ); db.CreateInParam( "Flag", flag ); return new T().ReadList( db, new T().SelectSql + " WHERE `ProjectID` = @ProjectID AND `Flag` = @Flag LIMIT 1" ).FirstOrDefault(); } );
        }

        /// <summary>
        /// 插入,自增主键回写到 ID
        /// </summary>
        public void Insert<T>( T model ) where T : BaseMapper<T>, new()
        {
            Run( db =>
            {
                model.Insert( db );
                var id = typeof( T ).GetProperty( "ID" );
                // Only if ID is still 0 after the insert is LAST_INSERT_ID read, on the same
                // executor, and converted to the property's type, for example from ulong to int. A
                // model already carrying an ID keeps it, and a type without an ID property gets no
                // write-back.
                if ( id != null && Convert.ToInt64( id.GetValue( model, null ) ) == 0 )
                    id.SetValue( model, Convert.ChangeType( db.ExecuteScalar( "SELECT LAST_INSERT_ID()" ), id.PropertyType ), null );
                // The return value exists only to satisfy Run's generic result and is discarded.
                return 0;
            } );
        }

        /// <summary>
        /// 插入列表(null 不插入)
        /// </summary>
        public void Insert<T>( List<T> list ) where T : BaseMapper<T>, new()
        {
            // A null list is treated as empty. Each element goes through the single-item Insert,
            // so outside a transaction every row uses its own connection.
            foreach ( var model in list ?? new List<T>() )
                Insert( model );
        }

        /// <summary>
        /// 按主键ID更新
        /// </summary>
        public int Update<T>( T model ) where T : BaseMapper<T>, new()
        {
            // Returns the mapper's update result, which the summary describes as keyed on the
            // primary key ID.
            return Run( db => model.Update( db ) );
        }

        /// <summary>
        /// 执行SQL,参数依次为 @Value0、@Value1 …,返回受影响行数
        /// </summary>
        public int Excute( string sql, params object[] values )
        {
            return Run( db =>
            {
                // Parameters are named by position: Excute("... @Value0 ... @Value1", a, b) binds
                // a to Value0 and b to Value1. Extra values are bound even if the SQL does not use
                // them.
                for ( int i = 0; i < values.Length; i++ )
                    db.CreateInParam( "Value" + i, values[i] );
                return db.ExecuteSql( sql );
            } );
        }
    }

    /// <summary>
    /// 事务中的数据命令:全部操作在一个连接的事务中执行,Commit 时提交
    /// </summary>
    public class CommandTransaction : CommandBuilder, IDisposable
    {
        /// <summary>
        /// One executor serves the whole lifetime of this object; every inherited operation runs on
        /// it through the Run override.
        /// </summary>
        readonly DbExecutor _db = new DbExecutor( InformationDb );

        /// <summary>
        /// 开始事务
        /// </summary>
        public CommandTransaction()
        {
            // The transaction begins in the constructor, so Select, Insert, Update and Excute on
            // this object all run inside it from the first call.
            _db.BeginTransaction();
        }

        /// <summary>
        /// 在事务的操作对象上执行
        /// </summary>
        protected override TR Run<TR>( Func<DbExecutor, TR> action )
        {
            // Parameters are cleared before each operation so that names left on the shared
            // executor by an earlier command, such as @ID, do not carry into the next one.
            _db.ClearParams();
            return action( _db );
        }

        /// <summary>
        /// 提交
        /// </summary>
        public void Commit()
        {
            // Changes made through this object are kept only if Commit is called before Dispose.
            _db.Commit();
        }

        /// <summary>
        /// 释放(未提交则回滚)
        /// </summary>
        public void Dispose()
        {
            _db.Dispose();
        }
    }
}
