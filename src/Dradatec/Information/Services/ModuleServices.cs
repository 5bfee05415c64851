/*
 * 页面控制器用的服务单例(XxxService.Instance),在 Dradatec.Information.Modules 的模块上经 Dradatec.Data.Command.CommandBuilder 读写。
 * ModuleService<T> 提供按主键的增、取、改、删与条件列表,各服务只加自己的方法。
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Dradatec.Data.Command;
using Dradatec.Information.Entitys;
using Dradatec.Information.Modules;
using Dradatec.Information.Refer;
using Util.Mapping;
using Util.Service.Entities;

namespace Dradatec.Information.Services
{
    /// <summary>
    /// 单表服务
    /// </summary>
    public class ModuleService<T> where T : BaseMapper<T>, new()
    {
        /// <summary>
        /// 数据命令
        /// </summary>
        protected static readonly CommandBuilder command = new CommandBuilder();

        /// <summary>
        /// Insert, key load and update all go through the one static CommandBuilder, which is
        /// shared by every instance of the same closed type, such as all
        /// ModuleService&lt;MisRole&gt; objects.
        /// </summary>
        public void Add( T model ) { command.Insert( model ); }

        public T Get( int id ) { return command.LoadByKey<T>( id ); }

        public void Modify( T model ) { command.Update( model ); }

        /// <summary>
        /// A single id is wrapped in a one-element array, so it goes through the same empty-list
        /// guard as a batch delete.
        /// </summary>
        public void Delete( int id ) { Delete( new[] { id } ); }

        public void Delete( int[] idList )
        {
            // The table name is read from a fresh T, and the whole array is bound as the single
            // parameter @Value0 of the IN list. An empty array sends no statement, and [3, 7]
            // removes rows 3 and 7.
            if ( idList.Length > 0 )
                command.Excute( "DELETE FROM " + new T().TableName + " WHERE ID IN @Value0", idList );
        }

        /// <summary>
        /// Returns every row of T that matches the predicate. No ordering is applied here.
        /// </summary>
        public List<T> GetList( Expression<Func<T, bool>> where )
        {
            return command.Select<T>().Where( where ).ToList();
        }
    }

    /// <summary>
    /// 用户服务:新增(密码加盐)、删除、列表;按账号取、取、改在 UserService.cs
    /// </summary>
    public partial class UserService : ModuleService<MisUser>
    {
        /// <summary>
        /// 新增用户,密码按 MisUser.SaltPassword 加盐保存
        /// </summary>
        public new void Add( MisUser user )
        {
            // The plain password is overwritten on the caller's own object, so after Add the
            // passed MisUser holds the salted value.
            user.Password = user.SaltPassword( user.Password );
            // The base call is needed because this Add hides the inherited one, and a bare
            // Add(user) would call this method again.
            base.Add( user );
        }

        /// <summary>
        /// 删除用户及其角色,回复是否删除了记录
        /// </summary>
        public new bool Delete( int[] idList )
        {
            // The database delete runs first. Its result is kept so that the cache loop below
            // still runs for every requested id.
            bool deleted = new MisUser().DeleteAll( idList.ToList() );
            // The cached user and the cached rights pages are both removed for every id in the
            // array, whether or not a row existed for it.
            foreach ( var id in idList ) { CacheHelper.RemoveUser( id ); CacheHelper.RemoveRightsPages( id ); }
            return deleted;
        }

        /// <summary>
        /// 用户列表,用户名包含 userName(为空时全部)
        /// </summary>
        public List<MisUser> GetList( string userName )
        {
            // A null or empty userName makes the first test true, so all users match. Otherwise a
            // substring match applies, so "li" matches "alice". The result is sorted by ID
            // ascending.
            return command.Select<MisUser>().Where( m => string.IsNullOrEmpty( userName ) || m.UserName.Contains( userName ) ).OrderBy( m => m.ID ).ToList();
        }
    }

    public class RoleService : ModuleService<MisRole>
    {
        public static RoleService Instance { get; } = new RoleService();

        /// <summary>
        /// 当前项目的角色
        /// </summary>
        public IEnumerable<MisRole> GetRoleList()
        {
            // ProjectContext.CurrentID is read at call time, so the list follows whichever project
            // is current when this is called.
            return GetList( m => m.ProjectID == ProjectContext.CurrentID );
        }
    }

    public class MenuService : ModuleService<MisMenu>
    {
        public static MenuService Instance { get; } = new MenuService();

        /// <summary>
        /// 全部下级菜单(含下级的下级)
        /// </summary>
        public IEnumerable<MisMenu> GetChildren( int id )
        {
            // The whole menu table is loaded once, and the tree is then walked in memory without
            // further queries.
            var all = command.Select<MisMenu>().ToList();
            var result = new List<MisMenu>();
            // The walk goes level by level: ids holds the current level and starts with the given
            // menu, which is itself not included in the result. With menu 2 under 1 and menu 5
            // under 2, id 1 gives [2], then [5], then [], and the result is 2 followed by 5.
            for ( var ids = new List<int> { id }; ids.Count > 0; )
            {
                var children = all.Where( m => ids.Contains( m.ParentID ) ).ToList();
                result.AddRange( children );
                // The next level's ids replace the current ones, so every parent precedes its own
                // descendants in the result.
                ids = children.Select( m => m.ID ).ToList();
            }
            return result;
        }
    }

    /// <summary>
    /// This service and the three below add nothing to ModuleService&lt;T&gt; except a shared
    /// Instance.
    /// </summary>
    public class MenuShortcutService : ModuleService<MisMenuShortcut>
    {
        public static MenuShortcutService Instance { get; } = new MenuShortcutService();
    }

    public class MenuShortcutActionService : ModuleService<MisMenuShortcutAction>
    {
        public static MenuShortcutActionService Instance { get; } = new MenuShortcutActionService();
    }

    public class ProjectService : ModuleService<MisProject>
    {
        public static ProjectService Instance { get; } = new ProjectService();
    }

    public class UserOnlineService : ModuleService<MisUserOnline>
    {
        public static UserOnlineService Instance { get; } = new UserOnlineService();
    }

    /// <summary>
    /// Works on settings scoped to the current project. It does not derive from ModuleService and
    /// uses its own static builder, declared at the end of the class.
    /// </summary>
    public class CoreService
    {
        public static CoreService Instance { get; } = new CoreService();

        /// <summary>
        /// 修改当前项目的一项设置(按 Name)
        /// </summary>
        public void ModifyConfig( MisConfig cfg )
        {
            // Parameters are positional: @Value0 is the new value, @Value1 the current project and
            // @Value2 the setting name, so cfg.ProjectID is not used. When no row matches, nothing
            // changes and nothing is reported.
            command.Excute( "UPDATE mis_config SET Value = @Value0 WHERE ProjectID = @Value1 AND Name = @Value2", cfg.Value, ProjectContext.CurrentID, cfg.Name );
        }

        /// <summary>
        /// 当前项目的全部设置,按 Sort 排列,以 Name 为键
        /// </summary>
        public Dictionary<string, MisConfig> GetConfigDictionary()
        {
            // ToDictionary throws if two settings of the project share a Name.
            return command.Select<MisConfig>().Where( m => m.ProjectID == ProjectContext.CurrentID ).OrderBy( m => m.Sort ).ToDictionary( m => m.Name );
        }

        /// <summary>
        /// 当前项目名为 key 的设置值,逗号分隔为列表
        /// </summary>
        public object GetListByKey( string key )
        {
            var cfg = command.Select<MisConfig>().FirstOrDefault( m => m.ProjectID == ProjectContext.CurrentID && m.Name == key );
            // A missing setting or an empty value splits into an empty list. Empty pieces are
            // dropped, so "a,,b," gives [a, b], but spaces stay: " a" stays " a". The result is a
            // List<string> typed as object.
            return ( cfg == null || string.IsNullOrEmpty( cfg.Value ) ? "" : cfg.Value ).Split( new[] { ',' }, StringSplitOptions.RemoveEmptyEntries ).ToList();
        }

        /// <summary>
        /// This builder is used by all three methods above.
        /// </summary>
        static readonly CommandBuilder command = new CommandBuilder();
    }

    public class MisActionRoleService
    {
        public static MisActionRoleService Instance { get; } = new MisActionRoleService();

        /// <summary>
        /// 角色(逗号分隔的角色ID)是否可执行动作 actionId:含 SysAdmin 角色,或某角色被授予该权限
        /// </summary>
        public bool CanExecute( int actionId, string roleCode )
        {
            // A null roleCode becomes one empty entry, which matches no ID. Entries are trimmed,
            // so "1, 3" gives ["1", "3"].
            var roles = ( roleCode ?? "" ).Split( ',' ).Select( s => s.Trim() ).ToList();
            var command = new CommandBuilder();
            // Role IDs are compared as strings. A SysAdmin-flagged role allows any action.
            // Otherwise an extend row must link one of the roles to this menu id, and an actionId
            // of zero or less never passes.
            return command.Select<MisRole>().Any( m => roles.Contains( m.ID.ToString() ) && m.Flag == "SysAdmin" )
                || command.Select<MisRoleExtend>().Any( m => roles.Contains( m.RoleID.ToString() ) && m.MenuID == actionId && actionId > 0 );
        }
    }

    public partial class MisUserRoleService
    {
        public static MisUserRoleService Instance { get; } = new MisUserRoleService();

        public List<MisUserRole> GetUserRoleByUserID( int userID )
        {
            // Returns every role link of the user, unsorted, and an empty list when there are
            // none.
            return new CommandBuilder().Select<MisUserRole>().Where( m => m.UserID == userID ).ToList();
        }
    }

    /// <summary>
    /// 日志服务:按日期范围与操作人员列出 mis_log 的记录
    /// </summary>
    public partial class MisLogService
    {
        public Dtos.MisLogService.FindPageListOutput FindPageList( Dtos.MisLogService.FindPageListInput input )
        {
            var condition = new SqlCondition();
            DateTime date;
            // An empty or unparseable date leaves that bound open. The start bound is midnight of
            // the given day.
            if ( DateTime.TryParse( input.DatBegin, out date ) )
                condition.Append( SqlCompareType.GreaterEqual, "DatCreate", date.Date );
            // The end bound is exclusive at the next midnight, so records from the whole end day
            // are kept.
            if ( DateTime.TryParse( input.DatEnd, out date ) )
                condition.Append( SqlCompareType.Less, "DatCreate", date.Date.AddDays( 1 ) );
            // A whitespace-only operator adds no filter.
            if ( !string.IsNullOrWhiteSpace( input.Oper ) )
                condition.Append( "Oper", input.Oper );
            // Newest records come first.
            var query = new MisLog().Query( condition ).SortDesc( "DatCreate" );
            // The total count is taken first and is passed with the page size and page number to
            // fetch one page.
            var output = new Dtos.MisLogService.FindPageListOutput { RecordCount = query.ToCount() };
            // Each row is copied into a MisLogEntity that carries only these six fields.
            output.LogList = query.ToList( input.PageSize, input.CurrPage, output.RecordCount )
                .Select( m => new MisLogEntity { ID = m.ID, MenuUrl = m.MenuUrl, LogType = m.LogType, LogInfo = m.LogInfo, DatCreate = m.DatCreate, Oper = m.Oper } ).ToList();
            return output;
        }
    }

    /// <summary>
    /// 平台设置服务:程序所读的 mis_config 的设置行
    /// </summary>
    public partial class MisSettingService
    {
        /// <summary>
        /// 按项目、设置名修改设置值,没有该行时失败
        /// </summary>
        public object Modify( MisSettingEntity cfg )
        {
            // The result depends on the affected-row count, and zero rows is reported as failure.
            // Unlike CoreService.ModifyConfig, this uses the entity's own ProjectID.
            return new MisConfig().Execute( "UPDATE mis_config SET Value = @Value WHERE ProjectID = @ProjectID AND Name = @Name", new { cfg.Value, cfg.ProjectID, cfg.Name } ) > 0
                ? new { success = true, message = "操作成功" } : new { success = false, message = "记录不存在" };
        }

        /// <summary>
        /// 执行自定义任务:本平台没有自定义任务(BaseConfig.IsCustomProcess 为 false),故无事可做
        /// </summary>
        public void CustomConfigInfo( int operatorID )
        {
        }
    }
}
