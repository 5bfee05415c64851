/*
 * Builds parameterized MySQL-style SELECT statements for one table from chained conditions and
 * sort fields. SqlCondition collects comparison, field and value triples. It renders them as an
 * AND-joined WHERE clause and puts the values into a Dapper DynamicParameters bag. SqlQuery<T>
 * pairs a mapper with an optional condition and collects ORDER BY entries. Each of its query
 * methods creates a fresh parameter bag and renders the WHERE again for counting, listing or
 * paging. Every field name in WHERE and ORDER BY passes through SqlQuery.Quote.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Dapper;

namespace Util.Mapping
{
    /// <summary>
    /// 比较方式
    /// </summary>
    public enum SqlCompareType
    {
        /// <summary>等于</summary>
        Equal,
        /// <summary>不等于</summary>
        NotEqual,
        /// <summary>大于</summary>
        Greater,
        /// <summary>大于等于</summary>
        GreaterEqual,
        /// <summary>小于</summary>
        Less,
        /// <summary>小于等于</summary>
        LessEqual,
        /// <summary>包含(LIKE %值%)</summary>
        Like
    }

    /// <summary>
    /// 查询条件,各条件以 AND 连接,值均作为参数
    /// </summary>
    public class SqlCondition
    {
        /// <summary>
        /// Each entry holds the comparison type, the field name and the raw value; the order of
        /// appending sets both the clause order and the generated parameter names.
        /// </summary>
        readonly List<Tuple<SqlCompareType, string, object>> _items = new List<Tuple<SqlCompareType, string, object>>();

        /// <summary>
        /// 追加条件
        /// </summary>
        public SqlCondition Append( SqlCompareType compareType, string field, object value )
        {
            _items.Add( Tuple.Create( compareType, field, value ) );
            // Returns the same instance so calls can be chained.
            return this;
        }

        /// <summary>
        /// 追加相等条件
        /// </summary>
        public SqlCondition Append( string field, object value )
        {
            return Append( SqlCompareType.Equal, field, value );
        }

        /// <summary>
        /// 生成 WHERE 子句(无条件时为空串),参数加入 pms
        /// </summary>
        public string ToWhere( DynamicParameters pms )
        {
            var sb = new StringBuilder();
            for ( int i = 0; i < _items.Count; i++ )
            {
                var item = _items[i];
                // Names come from position: the third condition is bound as @w2, so names never
                // clash within one WHERE.
                string name = "w" + i;
                string op;
                object value = item.Item3;
                switch ( item.Item1 )
                {
                    case SqlCompareType.NotEqual: op = "<>"; break;
                    case SqlCompareType.Greater: op = ">"; break;
                    case SqlCompareType.GreaterEqual: op = ">="; break;
                    case SqlCompareType.Less: op = "<"; break;
                    case SqlCompareType.LessEqual: op = "<="; break;
                    // The value is wrapped on both sides, so "abc" becomes "%abc%"; a null value
                    // becomes "%%" because string concatenation treats null as empty.
                    case SqlCompareType.Like: op = "LIKE"; value = "%" + value + "%"; break;
                    // Equal and any value not listed above render as "=".
                    default: op = "="; break;
                }
                // An empty list returns "", so callers can append the result directly after the
                // table name.
                sb.Append( i == 0 ? " WHERE " : " AND " );
                sb.Append( SqlQuery.Quote( item.Item2 ) ).Append( ' ' ).Append( op ).Append( " @" ).Append( name );
                // Values are bound as parameters and never written into the SQL text.
                pms.Add( name, value );
            }
            return sb.ToString();
        }
    }

    /// <summary>
    /// 查询辅助
    /// </summary>
    public static class SqlQuery
    {
        /// <summary>
        /// 以反引号包裹字段名
        /// </summary>
        public static string Quote( string field )
        {
            // Trims whitespace, strips leading and trailing brackets and backticks, then doubles
            // inner backticks: " [Name] " gives `Name` and a`b gives `a``b`. A null field throws.
            return "`" + field.Trim().Trim( '[', ']', '`' ).Replace( "`", "``" ) + "`";
        }
    }

    /// <summary>
    /// 单表条件查询:排序、计数、分页
    /// </summary>
    public class SqlQuery<T> where T : BaseMapper<T>, new()
    {
        readonly BaseMapper<T> _mapper;
        readonly SqlCondition _condition;
        readonly List<string> _sorts = new List<string>();

        /// <summary>
        /// A null condition is replaced by an empty one, so a query without filters renders no
        /// WHERE.
        /// </summary>
        internal SqlQuery( BaseMapper<T> mapper, SqlCondition condition )
        {
            _mapper = mapper;
            _condition = condition ?? new SqlCondition();
        }

        /// <summary>
        /// 升序
        /// </summary>
        public SqlQuery<T> SortAsc( string field )
        {
            // Sort entries are applied in the order they are added.
            _sorts.Add( SqlQuery.Quote( field ) + " ASC" );
            return this;
        }

        /// <summary>
        /// 降序
        /// </summary>
        public SqlQuery<T> SortDesc( string field )
        {
            _sorts.Add( SqlQuery.Quote( field ) + " DESC" );
            return this;
        }

        /// <summary>
        /// 记录数
        /// </summary>
        public int ToCount()
        {
            var pms = new DynamicParameters();
            string sql = "SELECT COUNT(*) FROM " + _mapper.TableName + _condition.ToWhere( pms );
            // Convert.ToInt32 accepts whatever numeric type the scalar read returns.
            return Convert.ToInt32( _mapper.ReadScalar( sql, pms ) );
        }

        /// <summary>
        /// 全部记录
        /// </summary>
        public List<T> ToList()
        {
            var pms = new DynamicParameters();
            return _mapper.ReadList( BuildSelect( pms ), pms );
        }

        /// <summary>
        /// 分页记录
        /// </summary>
        /// <param name="pageSize">每页条数</param>
        /// <param name="currPage">页码,从1开始;超出末页时取末页</param>
        /// <param name="recordCount">记录总数</param>
        public List<T> ToList( int pageSize, int currPage, int recordCount )
        {
            // A page size of zero or less turns paging off and returns every matching record.
            if ( pageSize <= 0 )
                return ToList();
            // Ceiling division: 25 records at 10 per page give 3 pages, and a requested page 5 is
            // clamped to 3. With 0 records pageCount is 0, so the lower clamp that follows lifts
            // the page to 1.
            int pageCount = ( recordCount + pageSize - 1 ) / pageSize;
            if ( currPage > pageCount )
                currPage = pageCount;
            if ( currPage < 1 )
                currPage = 1;
            var pms = new DynamicParameters();
            // 主键ID排在最后,使各页不重复、不遗漏记录
            string sql = BuildSelect( pms ) + ( _sorts.Count > 0 ? "," : " ORDER BY " ) + "`ID` LIMIT @pageOffset, @pageSize";
            // The offset is (currPage - 1) * pageSize; page 3 at size 10 skips 20 rows.
            pms.Add( "pageOffset", ( currPage - 1 ) * pageSize );
            pms.Add( "pageSize", pageSize );
            return _mapper.ReadList( sql, pms );
        }

        /// <summary>
        /// Ends with the caller's ORDER BY and adds no LIMIT, so paged ToList can append the ID
        /// tiebreak and LIMIT after it.
        /// </summary>
        string BuildSelect( DynamicParameters pms )
        {
            string sql = "SELECT " + _mapper.AllFields + " FROM " + _mapper.TableName + _condition.ToWhere( pms );
            if ( _sorts.Count > 0 )
                sql += " ORDER BY " + string.Join( ",", _sorts );
            return sql;
        }
    }
}
