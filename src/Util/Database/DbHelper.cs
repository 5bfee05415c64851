/*
 * Runs SQL against MySQL through Dapper. DbExecutor opens one connection lazily and holds a
 * parameter set and an optional transaction. Every statement passes through SqlDialect.Translate
 * and optional tracing before it runs. DbHelper wraps one executor around a single
 * read-and-convert call. DbReader wraps a result reader so that looking up an absent column by
 * name gives -1 or null. An executor's parameters, transaction and connection are used by each of
 * its calls until they are replaced or it is disposed.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using Dapper;
using MySqlConnector;
using Util.Common;

namespace Util.Database
{
    /// <summary>
    /// 数据库操作对象:一个连接、可选事务及一组参数。参数名不带前缀,SQL中写 @name
    /// </summary>
    public class DbExecutor : IDisposable
    {
        /// <summary>
        /// Read once, when the type is first used; only the text "true", in any case, turns tracing
        /// on, and the value then holds for the life of the application domain.
        /// </summary>
        static readonly bool isTrace = string.Equals( ConfigurationManager.AppSettings["IsTrace"], "true", StringComparison.OrdinalIgnoreCase );
        MySqlConnection _conn;
        MySqlTransaction _tran;
        /// <summary>
        /// The parameter set is reused by every Execute call until it is replaced. Parameters added
        /// for one statement therefore remain for the next unless ClearParams or the Params setter
        /// resets them.
        /// </summary>
        DynamicParameters _params = new DynamicParameters();

        /// <summary>
        /// 创建操作对象(连接在首次执行时打开)
        /// </summary>
        public DbExecutor( DbConfig config )
        {
            if ( config == null )
                throw new ArgumentNullException( nameof( config ) );
            Config = config;
        }

        /// <summary>
        /// 连接配置
        /// </summary>
        public DbConfig Config { get; private set; }

        /// <summary>
        /// 当前参数
        /// </summary>
        public DynamicParameters Params
        {
            get { return _params; }
            // Null resets to an empty set, so Dapper calls never receive a null parameter object.
            set { _params = value ?? new DynamicParameters(); }
        }

        /// <summary>
        /// 创建输入参数;值为列表时可用于 IN @name
        /// </summary>
        public void CreateInParam( string name, object value )
        {
            // Null is sent as DBNull.Value. A list value lets Dapper expand IN @name, so new[]
            // {1,2} gives IN (@name1,@name2).
            _params.Add( name, value ?? DBNull.Value );
        }

        /// <summary>
        /// 创建指定类型的输入参数
        /// </summary>
        public void CreateInParam( string name, object value, DbType type )
        {
            _params.Add( name, value ?? DBNull.Value, type );
        }

        /// <summary>
        /// 清空参数
        /// </summary>
        public void ClearParams()
        {
            _params = new DynamicParameters();
        }

        MySqlConnection Connection
        {
            get
            {
                // The connection opens on first use and stays open until Dispose, so all
                // statements and the transaction of one executor share it.
                if ( _conn == null )
                {
                    _conn = new MySqlConnection( Config.ConnectionString );
                    _conn.Open();
                }
                return _conn;
            }
        }

        string Prepare( string sql )
        {
            // Translation runs before tracing, so the log shows the MariaDB form of the statement
            // that is actually sent.
            sql = SqlDialect.Translate( sql );
            if ( isTrace )
                Logger.WriteLine( sql, "Sql" );
            return sql;
        }

        /// <summary>
        /// 执行SQL,返回受影响行数
        /// </summary>
        public int ExecuteSql( string sql )
        {
            // The current transaction, or null, is passed so that statements issued after
            // BeginTransaction run inside it.
            return Connection.Execute( Prepare( sql ), _params, _tran );
        }

        /// <summary>
        /// 执行SQL,返回第一行第一列(无结果为null)
        /// </summary>
        public object ExecuteScalar( string sql )
        {
            object value = Connection.ExecuteScalar( Prepare( sql ), _params, _tran );
            // A NULL first column comes back as null instead of DBNull.Value.
            return value == DBNull.Value ? null : value;
        }

        /// <summary>
        /// 执行查询,返回读取器;缺少的列 GetOrdinal 返回 -1
        /// </summary>
        public IDataReader ExecuteReader( string sql )
        {
            // The DbReader gets no owner, so disposing it leaves the connection with this
            // executor.
            return new DbReader( Connection.ExecuteReader( Prepare( sql ), _params, _tran ) );
        }

        /// <summary>
        /// 查询并逐行转换
        /// </summary>
        public List<T> Reader<T>( string sql, Func<IDataReader, T> convert )
        {
            var list = new List<T>();
            // The using block disposes the reader even when convert throws.
            using ( var reader = ExecuteReader( sql ) )
            {
                while ( reader.Read() )
                    list.Add( convert( reader ) );
            }
            return list;
        }

        /// <summary>
        /// 开始事务
        /// </summary>
        public void BeginTransaction()
        {
            // A second call while a transaction is open does nothing, so nested callers share one
            // transaction.
            if ( _tran == null )
                _tran = Connection.BeginTransaction();
        }

        /// <summary>
        /// 提交事务
        /// </summary>
        public void Commit()
        {
            // With no transaction this does nothing. After a commit the field is cleared, so a new
            // BeginTransaction can start another transaction on the same connection.
            if ( _tran != null )
            {
                _tran.Commit();
                _tran.Dispose();
                _tran = null;
            }
        }

        /// <summary>
        /// 释放连接(未提交的事务回滚)
        /// </summary>
        public void Dispose()
        {
            // The transaction is disposed before the connection, and one still uncommitted here is
            // rolled back. The fields are nulled, so a repeated Dispose does nothing and a later
            // statement opens a fresh connection.
            _tran?.Dispose();
            _tran = null;
            _conn?.Dispose();
            _conn = null;
        }
    }

    /// <summary>
    /// 数据库帮助类
    /// </summary>
    public class DbHelper
    {
        /// <summary>
        /// 实例
        /// </summary>
        public static DbHelper Instance { get; } = new DbHelper();

        /// <summary>
        /// 查询并转换为列表
        /// </summary>
        /// <param name="config">连接配置</param>
        /// <param name="sql">SQL</param>
        /// <param name="setParams">设置参数</param>
        /// <param name="convert">行转换</param>
        public List<T> Reader<T>( DbConfig config, string sql, Action<DbExecutor> setParams, Func<IDataReader, T> convert )
        {
            using ( var db = new DbExecutor( config ) )
            {
                // The callback adds parameters before the query runs; the executor and its
                // connection are released once the list is returned.
                setParams?.Invoke( db );
                return db.Reader( sql, convert );
            }
        }
    }

    /// <summary>
    /// 读取器包装:GetOrdinal 对不存在的列返回 -1,其余照原读取器
    /// </summary>
    public sealed class DbReader : IDataReader
    {
        readonly IDataReader _r;
        IDisposable _owner;

        /// <summary>
        /// 包装读取器
        /// </summary>
        public DbReader( IDataReader reader, IDisposable owner = null )
        {
            _r = reader;
            _owner = owner;
        }

        /// <summary>
        /// 列序号,不存在时为 -1
        /// </summary>
        public int GetOrdinal( string name )
        {
            // Searches the column names in order, ignoring case. The first match wins, so with two
            // columns named ID only the first is found.
            for ( int i = 0; i < _r.FieldCount; i++ )
                if ( string.Equals( _r.GetName( i ), name, StringComparison.OrdinalIgnoreCase ) )
                    return i;
            return -1;
        }

        /// <summary>
        /// A lookup by name for an absent column gives null, which DbExtensions.ConvertTo turns
        /// into the target type's default.
        /// </summary>
        public object this[string name] { get { int i = GetOrdinal( name ); return i < 0 ? null : _r[i]; } }
        public object this[int i] { get { return _r[i]; } }
        public int Depth { get { return _r.Depth; } }
        public bool IsClosed { get { return _r.IsClosed; } }
        public int RecordsAffected { get { return _r.RecordsAffected; } }
        public int FieldCount { get { return _r.FieldCount; } }
        public void Close() { _r.Close(); }
        public DataTable GetSchemaTable() { return _r.GetSchemaTable(); }
        public bool NextResult() { return _r.NextResult(); }
        public bool Read() { return _r.Read(); }
        public bool GetBoolean( int i ) { return _r.GetBoolean( i ); }
        public byte GetByte( int i ) { return _r.GetByte( i ); }
        public long GetBytes( int i, long fieldOffset, byte[] buffer, int bufferoffset, int length ) { return _r.GetBytes( i, fieldOffset, buffer, bufferoffset, length ); }
        public char GetChar( int i ) { return _r.GetChar( i ); }
        public long GetChars( int i, long fieldoffset, char[] buffer, int bufferoffset, int length ) { return _r.GetChars( i, fieldoffset, buffer, bufferoffset, length ); }
        public IDataReader GetData( int i ) { return _r.GetData( i ); }
        public string GetDataTypeName( int i ) { return _r.GetDataTypeName( i ); }
        public DateTime GetDateTime( int i ) { return _r.GetDateTime( i ); }
        public decimal GetDecimal( int i ) { return _r.GetDecimal( i ); }
        public double GetDouble( int i ) { return _r.GetDouble( i ); }
        public Type GetFieldType( int i ) { return _r.GetFieldType( i ); }
        public float GetFloat( int i ) { return _r.GetFloat( i ); }
        public Guid GetGuid( int i ) { return _r.GetGuid( i ); }
        public short GetInt16( int i ) { return _r.GetInt16( i ); }
        public int GetInt32( int i ) { return _r.GetInt32( i ); }
        public long GetInt64( int i ) { return _r.GetInt64( i ); }
        public string GetName( int i ) { return _r.GetName( i ); }
        public string GetString( int i ) { return _r.GetString( i ); }
        public object GetValue( int i ) { return _r.GetValue( i ); }
        public int GetValues( object[] values ) { return _r.GetValues( values ); }
        public bool IsDBNull( int i ) { return _r.IsDBNull( i ); }

        /// <summary>
        /// 释放读取器及其所属连接
        /// </summary>
        public void Dispose()
        {
            // The owner is cleared after it is disposed, so a repeated Dispose releases it only
            // once.
            _r.Dispose();
            _owner?.Dispose();
            _owner = null;
        }
    }
}
