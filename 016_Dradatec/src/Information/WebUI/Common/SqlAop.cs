/*
 * 后台(Admin 区域)控制器经 SqlAop.DbContext 取各表的仓储:在 14 模块的 ModuleService(CommandBuilder)上
 * 按主键读、按条件读、按条件删与插入。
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
    public class Repository<T> : ModuleService<T> where T : BaseMapper<T>, new()
    {
        public T Find( long id ) { return command.LoadByKey<T>( id ); }

        public List<T> FindAll() { return command.Select<T>().ToList(); }

        public List<T> FindList() { return FindAll(); }

        public List<T> FindList( Expression<Func<T, bool>> where ) { return GetList( where ); }

        public List<T> FindList<TKey>( Expression<Func<T, bool>> where, Func<T, TKey> orderBy ) { return GetList( where ).OrderBy( orderBy ).ToList(); }

        public void Insert( T model ) { command.Insert( model ); }

        public int Delete( Expression<Func<T, bool>> where ) { return new T().Delete( where ); }
    }

    /// <summary>
    /// 信息库的仓储
    /// </summary>
    public static class DbContext
    {
        public static Repository<MisRights> MisRightsRepository { get; } = new Repository<MisRights>();
        public static Repository<MisRole> MisRoleRepository { get; } = new Repository<MisRole>();
        public static Repository<MisRoleRights> MisRoleRightsRepository { get; } = new Repository<MisRoleRights>();
        public static Repository<MisDataRights> MisDataRightsRepository { get; } = new Repository<MisDataRights>();
        public static Repository<Dradatec.Information.Entitys.MisTaskEntity> MisTaskRepository { get; } = new Repository<Dradatec.Information.Entitys.MisTaskEntity>();
        public static Repository<Dradatec.Information.Entitys.MisTenantEntity> MisTenantRepository { get; } = new Repository<Dradatec.Information.Entitys.MisTenantEntity>();
    }
}
