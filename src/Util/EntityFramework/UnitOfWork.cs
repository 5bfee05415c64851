using Microsoft.EntityFrameworkCore;
using System;
using System.Data.Common;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Util.EntityFramework
{
    /// <summary>
    /// 工作单元
    /// </summary>
    public class UnitOfWork : IDisposable
    {
        /// <summary>
        /// Not readonly, so any member of this type can replace the context after construction.
        /// This class implements IDisposable, and the field holds the only context reference shown
        /// here, so it is the one Dispose can reach. Code that reassigns it must keep in mind which
        /// context still has to be released. Repositories and sets handed out earlier may still
        /// belong to the previous context.
        /// </summary>
        private BaseDbContext dbContext;

        /// <summary>
        /// 初始化工作单元
        /// </summary>
        /// <param name="context">数据库上下文</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
public UnitOfWork( BaseDbContext context ) { }

        /// <summary>
        /// 初始化工作单元
        /// </summary>
        /// <param name="context">数据库上下文</param>
        /// <param name="connection">数据库连接</param>
        /// <param name="transaction">事务对象</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
public UnitOfWork( BaseDbContext context, DbConnection connection, DbTransaction transaction = null ) { }

        /// <summary>
        /// 使用数据库连接
        /// </summary>
        /// <param name="connection">数据库连接</param>
        /// <param name="transaction">事务对象</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
public UnitOfWork UseDatabase( DbConnection connection, DbTransaction transaction = null ) => default(Util.EntityFramework.UnitOfWork);
        /// <summary>
        /// 获取数据集
        /// </summary>
        /// <typeparam name="TEntity">数据实体类型</typeparam>
        [MethodImpl(MethodImplOptions.NoInlining)]
internal DbSet<TEntity> GetDbSet<TEntity>() where TEntity : class => default(Microsoft.EntityFrameworkCore.DbSet<TEntity>);

        /// <summary>
        /// 创建仓储
        /// </summary>
        /// <typeparam name="T">模型类型</typeparam>
        [MethodImpl(MethodImplOptions.NoInlining)]
public DbRepository<T> CreateRepository<T>() where T : class => default(Util.EntityFramework.DbRepository<T>);
        /// <summary>
        /// 提交当前的所有变更
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
public int Commit() => default(int);
        /// <summary>
        /// 异步提交当前的所有变更
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
public async Task<int> CommitAsync() => default(int);
        /// <summary>
        /// 设置对象状态
        /// </summary>
        /// <typeparam name="T">对象类型</typeparam>
        /// <param name="model">实体对象</param>
        /// <param name="state">实体状态</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
public void SetState<T>( T model, int state ) where T : class { }
        /// <summary>
        /// 指示模型是否已经更改的状态
        /// </summary>
        /// <typeparam name="T">对象类型</typeparam>
        /// <param name="model">实体对象</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
public bool IsChanged<T>( T model ) where T : class => default(bool);

        /// <summary>
        /// 释放
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
public void Dispose() { }
    }
}
