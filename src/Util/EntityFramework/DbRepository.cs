using Microsoft.EntityFrameworkCore;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Util.EntityFramework
{
    /// <summary>
    /// 数据库仓储
    /// </summary>
    /// <typeparam name="T">数据模型类型</typeparam>
    public class DbRepository<T> where T : class
    {
        /// <summary>
        /// Set bound to the one entity type T, restricted to reference types by the class
        /// constraint. Because it is readonly, a repository never switches sets after construction,
        /// so every insert, removal and query on this instance works against the same set.
        /// </summary>
        private readonly DbSet<T> dbSet;

        /// <summary>
        /// 初始化数据库仓储
        /// </summary>
        /// <param name="unitOfWork">工作单元</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
public DbRepository( UnitOfWork unitOfWork ) { }

        /// <summary>
        /// 新增
        /// </summary>
        /// <param name="item">实体对象</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
public void Insert( T item ) { }
        /// <summary>
        /// 批量新增
        /// </summary>
        /// <param name="items">实体对象集合</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
public void BatchInsert( params T[] items ) { }
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="item">实体对象</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
public void Remove( T item ) { }
        /// <summary>
        /// 不跟踪记录
        /// </summary>
        public IQueryable<T> NoTracking { [MethodImpl(MethodImplOptions.NoInlining)]get => default(System.Linq.IQueryable<T>); }
        /// <summary>
        /// 可查询的
        /// </summary>
        public IQueryable<T> Queryable { [MethodImpl(MethodImplOptions.NoInlining)]get => default(System.Linq.IQueryable<T>); }
    }
}
