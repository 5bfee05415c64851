using System.Text;
using Dapper;

namespace Util.Database
{
    /// <summary>
    /// SQL语句构建器。参数以匿名对象给出,列表值用于 IN @list 时展开为 IN (@list1,@list2,...)
    /// </summary>
    public class SqlBuilder
    {
        readonly StringBuilder _sql = new StringBuilder();

        /// <summary>
        /// 已收集的参数
        /// </summary>
        public DynamicParameters Params { get; } = new DynamicParameters();

        /// <summary>
        /// 追加SQL片段
        /// </summary>
        public SqlBuilder Append( string sql )
        {
            _sql.Append( sql );
            return this;
        }

        /// <summary>
        /// 追加SQL片段及其参数(匿名对象,属性名即参数名)
        /// </summary>
        public SqlBuilder Append( string sql, object anonymousParams )
        {
            _sql.Append( sql );
            if ( anonymousParams != null )
                Params.AddDynamicParams( anonymousParams );
            return this;
        }

        /// <summary>
        /// 当前SQL文本
        /// </summary>
        public string Sql
        {
            get { return _sql.ToString(); }
        }

        /// <summary>
        /// 当前SQL文本
        /// </summary>
        public override string ToString()
        {
            return _sql.ToString();
        }
    }
}
