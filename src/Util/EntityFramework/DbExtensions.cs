using System;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace Util.EntityFramework
{
    /// <summary>
    /// 数据库操作扩展方法
    /// </summary>
    public static class DbExtensions
    {
        /// <summary>
        /// 条件过滤集合，若满足条件则进入查询，若不满足则不进入，当使用同一个query做组合查询时，该方法特别有用
        /// </summary>
        /// <param name="query">数据集</param>
        /// <param name="condition">查询条件</param>
        /// <param name="predicate">查询表达式</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
public static IQueryable<T> WhereIf<T>( this IQueryable<T> query, bool condition, Expression<Func<T, bool>> predicate ) => default(IQueryable<T>);
    }
}
