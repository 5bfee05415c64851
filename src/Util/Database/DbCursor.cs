/*
 * Wraps a data reader together with a second disposable owner, such as the executor that holds the
 * connection, so a caller who walks rows through Read and Value releases both with one Dispose.
 */
using System;
using System.Data;

namespace Util.Database
{
    /// <summary>
    /// 逐行读取游标,释放时关闭读取器及连接
    /// </summary>
    public class DbCursor : IDisposable
    {
        readonly IDataReader _reader;
        readonly IDisposable _owner;

        /// <summary>
        /// 创建游标
        /// </summary>
        public DbCursor( IDataReader reader, IDisposable owner )
        {
            _reader = reader;
            _owner = owner;
        }

        /// <summary>
        /// 读取下一行
        /// </summary>
        public bool Read()
        {
            return _reader.Read();
        }

        /// <summary>
        /// 当前行
        /// </summary>
        public IDataReader Value
        {
            get { return _reader; }
        }

        /// <summary>
        /// 释放
        /// </summary>
        public void Dispose()
        {
            // The reader goes first, before its owner, which may hold the connection it reads
            // from; a null owner is skipped.
            _reader.Dispose();
            _owner?.Dispose();
        }
    }
}
