/*
 * Adds lambda-filtered queries, deletion by ID list, by lambda or by the entity's own ID, and
 * cached table reads to the mapper. Set returns a MapperQuery that loads the whole table through
 * SelectSql and ConvertEntity and applies the expression in memory. The lambda Delete instead
 * turns its expression into SQL through ToSql. Get caches the already filtered list in
 * HttpRuntime.Cache under a composite key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Web.Caching;
using Dapper;

namespace Util.Mapping
{
    /// <summary>
    /// 单表映射基类:条件查询(分页)、按编号删除
    /// </summary>
    public abstract partial class BaseMapper<T>
    {
        /// <summary>
        /// 条件查询;condition 为 false 时不加条件,isLike 为 false 时 Contains 按相等比较
        /// </summary>
        public MapperQuery<T> Set( bool isLike, bool condition, Expression<Func<T, bool>> where )
        {
            // With condition false the filter is null and every row is returned. With isLike
            // false, string Contains calls are rewritten, so m => m.Code.Contains(c) matches only
            // Code == c.
            return new MapperQuery<T>( this, condition ? ( isLike ? where : (Expression<Func<T, bool>>)new ContainsToEquals().Visit( where ) ) : null );
        }

        /// <summary>
        /// 条件查询
        /// </summary>
        public MapperQuery<T> Set( Expression<Func<T, bool>> where )
        {
            return new MapperQuery<T>( this, where );
        }

        /// <summary>
        /// 按逗号分隔的编号删除,返回删除行数
        /// </summary>
        public int Delete( string idList )
        {
            // " 1, 2,,3 " gives [1,2,3]. Blank parts are dropped, while a non-numeric part makes
            // long.Parse throw before any SQL runs.
            var ids = ( idList ?? "" ).Split( new[] { ',' }, StringSplitOptions.RemoveEmptyEntries ).Select( s => long.Parse( s.Trim() ) ).ToList();
            if ( ids.Count == 0 )
                return 0;
            // Dapper expands the list parameter, so IN @ids becomes IN (@ids1,@ids2,...).
            return WriteSql( "DELETE FROM " + TableName + " WHERE `ID` IN @ids", new DynamicParameters( new { ids } ) );
        }

        /// <summary>
        /// 删除满足条件的记录,返回删除行数。条件写法同 ExistsByWhere
        /// </summary>
        public int Delete( Expression<Func<T, bool>> where )
        {
            var pms = new DynamicParameters();
            int n = 0;
            return WriteSql( "DELETE FROM " + TableName + " WHERE " + ToSql( where.Body, pms, ref n ), pms );
        }

        /// <summary>
        /// 按当前实体的ID删除,返回删除行数
        /// </summary>
        public int Delete()
        {
            // Needs a public property named exactly ID; a null value becomes "" and so deletes
            // nothing.
            return Delete( Convert.ToString( GetType().GetProperty( "ID" ).GetValue( this, null ) ) );
        }

        /// <summary>
        /// 缓存的本表记录中满足条件的第一条(缓存键 cacheKey_cacheSubKey,保存 cacheSeconds 秒)
        /// </summary>
        public T Find( string cacheSubKey, Predicate<T> match, string cacheKey, int cacheSeconds )
        {
            return Get( cacheSubKey, match, cacheKey, cacheSeconds ).FirstOrDefault();
        }

        /// <summary>
        /// 缓存的本表记录中满足条件的记录(缓存键 cacheKey_cacheSubKey,保存 cacheSeconds 秒)
        /// </summary>
        public List<T> Get( string cacheSubKey, Predicate<T> match, string cacheKey, int cacheSeconds )
        {
            string key = cacheKey + "_" + cacheSubKey;
            // The cache holds the list after match has been applied, so each different match needs
            // its own cacheSubKey. The same List instance is handed to every caller until it
            // expires.
            var list = HttpRuntime.Cache[key] as List<T>;
            if ( list == null )
            {
                list = ReadList( SelectSql, new DynamicParameters() ).FindAll( match );
                // The entry expires cacheSeconds after loading and is not renewed by access.
                HttpRuntime.Cache.Insert( key, list, null, DateTime.Now.AddSeconds( cacheSeconds ), System.Web.Caching.Cache.NoSlidingExpiration );
            }
            return list;
        }

        /// <summary>
        /// 构建 ConvertEntity 所填的实体(派生的查询实体返回自身类型)
        /// </summary>
        protected virtual T BuildChildren()
        {
            return new T();
        }

        class ContainsToEquals : ExpressionVisitor
        {
            protected override Expression VisitMethodCall( MethodCallExpression node )
            {
                // Only instance Contains on a string is rewritten; calls such as
                // list.Contains(m.ID) keep their meaning.
                if ( node.Method.Name == "Contains" && node.Object != null && node.Object.Type == typeof( string ) )
                    return Expression.Equal( Visit( node.Object ), Visit( node.Arguments[0] ) );
                return base.VisitMethodCall( node );
            }
        }
    }

    /// <summary>
    /// 单表条件查询(读出全表后按条件筛选)
    /// </summary>
    public class MapperQuery<T> where T : BaseMapper<T>, new()
    {
        readonly BaseMapper<T> _mapper;
        readonly Expression<Func<T, bool>> _where;

        internal MapperQuery( BaseMapper<T> mapper, Expression<Func<T, bool>> where )
        {
            _mapper = mapper;
            _where = where;
        }

        /// <summary>
        /// 满足条件的全部记录
        /// </summary>
        public List<T> FindList()
        {
            // AsQueryable over the loaded list makes Where run the expression as in-memory code,
            // not as SQL.
            var list = _mapper.ReadList( _mapper.SelectSql, new DynamicParameters() ).AsQueryable();
            return ( _where == null ? list : list.Where( _where ) ).ToList();
        }

        /// <summary>
        /// 满足条件的一页记录
        /// </summary>
        /// <param name="sort">排序字段(空为不排序)</param>
        /// <param name="order">排序类型(EnumSortType)</param>
        /// <param name="pageSize">每页条数(0为不分页)</param>
        /// <param name="pageIndex">页码,从1开始</param>
        public List<T> FindPaging( string sort, int order, int pageSize, int pageIndex )
        {
            IEnumerable<T> list = FindList();
            // The sort name must match a public property with exact case; an unknown name leaves
            // rows in the order they were read.
            var property = string.IsNullOrEmpty( sort ) ? null : typeof( T ).GetProperty( sort );
            if ( property != null )
                list = order == EnumSortType.Asc ? list.OrderBy( m => property.GetValue( m, null ) ) : list.OrderByDescending( m => property.GetValue( m, null ) );
            if ( pageSize > 0 )
                list = list.Skip( ( Math.Max( pageIndex, 1 ) - 1 ) * pageSize ).Take( pageSize );
            return list.ToList();
        }
    }
}
