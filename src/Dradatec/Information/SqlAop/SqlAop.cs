/*
 * 后台(Admin 区域)控制器经 SqlAop.DbContext 取各表的仓储:在模块的 ModuleService(CommandBuilder)上
 * 按主键读、按条件读、改、删与插入;Dradatec.Information.Services 的服务经 MisDataAccessStorage 取用。
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Dradatec.Information.Modules;
using Dradatec.Information.Services;
using Util.Mapping;

namespace Dradatec.Information.SqlAop
{
    /// <summary>
    /// 单表仓储
    /// </summary>
    public class Repository<T> : ModuleService<T>, IDisposable where T : BaseMapper<T>, new()
    {
        /// <summary>
        /// Loads one row by its long key through the module's CommandBuilder; the predicate
        /// overloads below go through GetList instead.
        /// </summary>
        public T Find( long id ) { return command.LoadByKey<T>( id ); }

        /// <summary>
        /// Runs the full GetList query and keeps only the first match, or the default of T when
        /// nothing matches.
        /// </summary>
        public T Find( Expression<Func<T, bool>> where ) { return GetList( where ).FirstOrDefault(); }

        public List<T> FindAll() { return command.Select<T>().ToList(); }

        public List<T> FindList() { return FindAll(); }

        public List<T> FindList( Expression<Func<T, bool>> where ) { return GetList( where ); }

        /// <summary>
        /// Sorting happens in memory after GetList returns, so orderBy is a compiled delegate and
        /// is not sent to the query; OrderBy keeps rows with equal keys in their loaded order.
        /// </summary>
        public List<T> FindList<TKey>( Expression<Func<T, bool>> where, Func<T, TKey> orderBy ) { return GetList( where ).OrderBy( orderBy ).ToList(); }

        public void Insert( T model ) { command.Insert( model ); }

        public void Create( T model ) { Insert( model ); }

        /// <summary>
        /// 以 model 的值按主键更新(entity 为库中原记录)
        /// </summary>
        public bool Update( T model, T entity ) { return command.Update( model ) > 0; }

        /// <summary>
        /// 满足条件的记录按 setter 中赋值的成员更新
        /// </summary>
        public void Modify( Expression<Func<T, T>> setter, Expression<Func<T, bool>> where )
        {
            // Expects setter in the form x => new T { A = ..., B = ... }: the body is cast to
            // MemberInitExpression, so any other shape throws InvalidCastException. Matching rows
            // are loaded first and then written back one Update per row.
            foreach ( T row in GetList( where ) )
            {
                // Each assignment is compiled into its own lambda over setter's parameter and
                // invoked with the current row, so values can depend on the row: with x => new T {
                // Count = x.Count + 1 }, a row holding 4 is saved with 5. The target property is
                // found on T by the member's name.
                foreach ( MemberAssignment set in ( (MemberInitExpression)setter.Body ).Bindings )
                    typeof( T ).GetProperty( set.Member.Name ).SetValue( row, Expression.Lambda( set.Expression, setter.Parameters ).Compile().DynamicInvoke( row ), null );
                command.Update( row );
            }
        }

        /// <summary>
        /// Deletion goes through the Delete of a fresh T instance with the predicate, not through
        /// command; true means at least one row was affected.
        /// </summary>
        public bool Delete( Expression<Func<T, bool>> where ) { return new T().Delete( where ) > 0; }

        public void Dispose() { }
    }

    /// <summary>
    /// 信息库的仓储
    /// </summary>
    public static class DbContext
    {
        /// <summary>
        /// Each repository is created once by the type initializer and shared by every caller and
        /// every request.
        /// </summary>
        public static Repository<MisRights> MisRightsRepository { get; } = new Repository<MisRights>();
        public static Repository<MisRole> MisRoleRepository { get; } = new Repository<MisRole>();
        public static Repository<MisRoleRights> MisRoleRightsRepository { get; } = new Repository<MisRoleRights>();
        public static Repository<MisDataRights> MisDataRightsRepository { get; } = new Repository<MisDataRights>();
        public static Repository<Dradatec.Information.Entitys.MisTaskEntity> MisTaskRepository { get; } = new Repository<Dradatec.Information.Entitys.MisTaskEntity>();
        public static Repository<Dradatec.Information.Entitys.MisProjectExampleEntity> MisProjectExampleRepository { get; } = new Repository<Dradatec.Information.Entitys.MisProjectExampleEntity>();
        public static Repository<Dradatec.Information.Entitys.MisTenantEntity> MisTenantRepository { get; } = new Repository<Dradatec.Information.Entitys.MisTenantEntity>();
    }
}

namespace Dradatec.Information.DataAccess
{
    /// <summary>
    /// 服务的数据访问:取 SqlAop.DbContext 上的仓储(同一实例,释放时无事可做)
    /// </summary>
    public class MisDataAccessStorage
    {
        public Dradatec.Information.SqlAop.Repository<Dradatec.Information.Entitys.MisProjectExampleEntity> CreateMisProjectExample() { return Dradatec.Information.SqlAop.DbContext.MisProjectExampleRepository; }
    }
}
