/*
 * Maps a menu record (mis_Menu) onto the BaseMapper base, with Depth and ChildList added so menus
 * can be held as a tree. Menus of the current project (ProjectContext.CurrentID) are read in Sort
 * order and linked into the tree in memory. ParentIDBranchPath holds the ancestor IDs from the top,
 * each followed by a backslash: "\" for a top-level menu, "\1\5\" for a menu under 5 under 1.
 * New instances start with IsEnabled, IsNavigation and IsExternal set to true.
 */
using System.Collections.Generic;
using System.Data;
using Util.Common;
using Util.Database;
using Util.Mapping;
using Util.Service.Entities;

namespace Dradatec.Information.Modules
{
    /// <summary>
    /// 菜单信息表
    /// </summary>
    public class MisMenu : BaseMapper<MisMenu>
    {
        #region 数据库连接配置

        /// <summary>
        /// 数据库读连接配置。派生类返回具体的配置项。
        /// </summary>
        protected override DbConfig DbReadConfig
        {
            // Reads and writes both use InformationDbConfig.Config, so they go to the same
            // database.
            get { return InformationDbConfig.Config; }
        }

        /// <summary>
        /// 数据库写连接配置。派生类返回具体的配置项。
        /// </summary>
        protected override DbConfig DbWriteConfig
        {
            get { return InformationDbConfig.Config; }
        }

        #endregion

        #region 数据表名

        /// <summary>
        /// 表名
        /// </summary>
        public override string TableName
        {
            get { return "mis_Menu"; }
        }

        #endregion

        #region 自动生成代码 —— 实体属性

        /// <summary>
        /// ID 主键
        /// </summary>
        public int ID {get; set; }

        /// <summary>
        /// 产品线ID 外键
        /// </summary>
        public int ProjectID {get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name {get; set; }

        /// <summary>
        /// 助记符
        /// </summary>
        public string NavSymbol {get; set; }

        /// <summary>
        /// 图标
        /// </summary>
        public string Icon {get; set; }

        /// <summary>
        /// 默认地址
        /// </summary>
        public string DefaultUrl {get; set; }

        /// <summary>
        /// 是否启用
        /// </summary>
        public bool IsEnabled {get; set; } = true;

        /// <summary>
        /// 是否导航菜单
        /// </summary>
        public bool IsNavigation {get; set; } = true;

        /// <summary>
        /// 是否是外部系统功能
        /// </summary>
        public bool IsExternal {get; set; } = true;

        /// <summary>
        /// 父级ID
        /// </summary>
        public int ParentID {get; set; }

        /// <summary>
        /// 父ID分支路径
        /// </summary>
        public string ParentIDBranchPath {get; set; }

        /// <summary>
        /// 排序号
        /// </summary>
        public int Sort {get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark {get; set; }

        /// <summary>
        /// 时间戳
        /// </summary>
        public string UpdateFlag {get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public System.DateTime? CreateTime { get; set; }

        /// <summary>
        /// 更新时间
        /// </summary>
        public System.DateTime? UpdateTime { get; set; }

        /// <summary>
        /// 系统创建时间
        /// </summary>
        public System.DateTime? SysCreateTime { get; set; }

        /// <summary>
        /// 系统更新时间
        /// </summary>
        public System.DateTime? SysUpdateTime { get; set; }

        /// <summary>
        /// 是否删除(1已删除)
        /// </summary>
        public int IsDelete { get; set; }

        /// <summary>
        /// 全部字段，格式：[name],[sort]，带[]，以逗号分隔
        /// </summary>
        public override string AllFields
        {
            // Lists the same nineteen columns that ConvertEntity reads by name. Depth, ParentName
            // and ChildList are not columns.
            get { return "[ID],[ProjectID],[Name],[NavSymbol],[Icon],[DefaultUrl],[IsEnabled],[IsNavigation],[IsExternal],[ParentID],[ParentIDBranchPath],[Sort],[Remark],[UpdateFlag],[CreateTime],[UpdateTime],[SysCreateTime],[SysUpdateTime],[IsDelete]"; }
        }

        /// <summary>
        /// 实体转换
        /// </summary>
        protected override MisMenu ConvertEntity(System.Data.IDataReader reader)
        {
            // The true defaults of the new instance are overwritten by the column values below.
            // Depth, ParentName and ChildList are not read, so they stay 0, null and null.
            var model = new MisMenu();
            model.ID = reader.ToValue<int>( "ID" );
            model.ProjectID = reader.ToValue<int>( "ProjectID" );
            model.Name = reader["Name"].ToStringTrim();
            model.NavSymbol = reader["NavSymbol"].ToStringTrim();
            model.Icon = reader["Icon"].ToStringTrim();
            model.DefaultUrl = reader["DefaultUrl"].ToStringTrim();
            model.IsEnabled = reader.ToValue<bool>( "IsEnabled" );
            model.IsNavigation = reader.ToValue<bool>( "IsNavigation" );
            model.IsExternal = reader.ToValue<bool>( "IsExternal" );
            model.ParentID = reader.ToValue<int>( "ParentID" );
            model.ParentIDBranchPath = reader["ParentIDBranchPath"].ToStringTrim();
            model.Sort = reader.ToValue<int>( "Sort" );
            model.Remark = reader["Remark"].ToStringTrim();
            model.UpdateFlag = reader["UpdateFlag"].ToStringTrim();
            model.CreateTime = reader.ToValue<System.DateTime?>( "CreateTime" );
            model.UpdateTime = reader.ToValue<System.DateTime?>( "UpdateTime" );
            model.SysCreateTime = reader.ToValue<System.DateTime?>( "SysCreateTime" );
            model.SysUpdateTime = reader.ToValue<System.DateTime?>( "SysUpdateTime" );
            model.IsDelete = reader.ToValue<int>( "IsDelete" );
            return model;
        }

        /// <summary>
        /// 字段转换
        /// </summary>
        protected override List<DbFieldInfo> ConvertFields(MisMenu model)
        {
            // ID is not listed; the other eighteen columns of AllFields are.
            var list = new List<DbFieldInfo>();
            list.Add( ",ProjectID", model.ProjectID );
            list.Add( ",Name", model.Name );
            list.Add( ",NavSymbol", model.NavSymbol );
            list.Add( ",Icon", model.Icon );
            list.Add( ",DefaultUrl", model.DefaultUrl );
            list.Add( ",IsEnabled", model.IsEnabled );
            list.Add( ",IsNavigation", model.IsNavigation );
            list.Add( ",IsExternal", model.IsExternal );
            list.Add( ",ParentID", model.ParentID );
            list.Add( ",ParentIDBranchPath", model.ParentIDBranchPath );
            list.Add( ",Sort", model.Sort );
            list.Add( ",Remark", model.Remark );
            list.Add( ",UpdateFlag", model.UpdateFlag );
            list.Add( ",CreateTime", model.CreateTime );
            list.Add( ",UpdateTime", model.UpdateTime );
            list.Add( ",SysCreateTime", model.SysCreateTime );
            list.Add( ",SysUpdateTime", model.SysUpdateTime );
            list.Add( ",IsDelete", model.IsDelete );
            return list;
        }

        #endregion

        /// <summary>
        /// 深度
        /// </summary>
        public int Depth { get; set; }

        /// <summary>
        /// 上级菜单名称(不存库)
        /// </summary>
        public string ParentName { get; set; }

        /// <summary>
        /// 子项列表
        /// </summary>
        public List<MisMenu> ChildList { get; set; }

        /// <summary>
        /// 判断菜单是否已经存在
        /// </summary>
        public bool Exists(MisMenu menu)
        {
            // 同一项目同一父级下不可重名;已有菜单(ID大于0)不与自身比较
            DbParamCollection pms = new DbParamCollection();
            // The project comes from ProjectContext.CurrentID, not from menu.ProjectID.
            pms.Add( "ProjectID", DbType.Int32, ProjectContext.CurrentID );
            pms.Add( "ParentID", DbType.Int32, menu.ParentID );
            pms.Add( "Name", DbType.String, menu.Name );
            string sql = "ProjectID=@ProjectID AND ParentID=@ParentID AND Name=@Name";
            // Example: while menu 12 is being renamed, ID<>12 keeps its own row from counting; a
            // menu with ID 0 adds no such clause.
            if ( menu.ID > 0 ) {
                sql += " AND ID<>@ID";
                pms.Add( "ID", DbType.Int32, menu.ID );
            }
            // True when at least one other row matches.
            return GetCount( sql, pms ) > 0;
        }

        /// <summary>
        /// 同级最大排序
        /// </summary>
        public int GetMaxSort(int id)
        {
            // 父级 id 下子菜单的最大排序号,无子菜单为 0
            object max = DataBase.Reader( db => {
                // Example: children with Sort 1, 3 and 4 give 4; with no children, ISNULL turns
                // the NULL from MAX into 0.
                db.CreateInParam( "ProjectID", ProjectContext.CurrentID );
                db.CreateInParam( "ParentID", id );
            }, "SELECT ISNULL(MAX(Sort),0) FROM mis_Menu WHERE ProjectID=@ProjectID AND ParentID=@ParentID" );
            return DbExtensions.ConvertTo<int>( max );
        }

        /// <summary>
        /// 获取当前项目下的所有菜单
        /// </summary>
        /// <param name="isLoadChilds">加载子项</param>
        /// <param name="isSelectEnabled">是否只查询可用的</param>
        /// <param name="parentID">父级ID</param>
        public List<MisMenu> GetEntitysAll(bool isLoadChilds = false, bool isSelectEnabled = true, int parentID = 0)
        {
            DbParamCollection pms = new DbParamCollection();
            pms.Add( "ProjectID", DbType.Int32, ProjectContext.CurrentID );
            // Menus with a non-zero IsDelete are always left out; disabled menus are left out only
            // when isSelectEnabled is true.
            string sql = "ProjectID=@ProjectID AND IsDelete=0";
            if ( isSelectEnabled )
                sql += " AND IsEnabled=1";
            // FindAll keeps this Sort-then-ID order, so roots and every ChildList come out in the
            // same order.
            List<MisMenu> all = GetEntitys( sql, pms, new OrderByField( "Sort" ), new OrderByField( "ID" ) );
            // Roots are the menus whose ParentID equals parentID; with the default 0 they are the
            // top level. A menu whose parent was filtered out above, for example a disabled
            // parent, appears in no tree.
            List<MisMenu> roots = all.FindAll( m => m.ParentID == parentID );
            // Without isLoadChilds the roots keep ChildList null and Depth 0.
            if ( isLoadChilds ) {
                foreach ( var m in roots )
                    LoadChildList( m, all );
            }
            return roots;
        }

        /// <summary>
        /// 递归查询菜单
        /// </summary>
        private void LoadChildList(MisMenu m, List<MisMenu> o)
        {
            // FindAll returns an empty list rather than null, so every node it visits gets a
            // ChildList. A menu that names itself as its parent is skipped.
            m.ChildList = o.FindAll( n => n.ParentID == m.ID && n.ID != m.ID );
            foreach ( var n in m.ChildList ) {
                // Depth counts from the root's own Depth: a root read with Depth 0 gives children
                // 1 and grandchildren 2.
                n.Depth = m.Depth + 1;
                LoadChildList( n, o );
            }
        }

        /// <summary>
        /// 嵌套隐藏无权限的菜单项
        /// </summary>
        /// <param name="menu">菜单实体</param>
        /// <param name="rightsList">权限列表</param>
        /// <param name="menuShortcutList">快捷方式列表列表</param>
        /// <param name="isSuperManager">是否是超级管理员</param>
        /// <param name="hasChild">是否有子级</param>
        public void HideNoRightsEntitys(MisMenu menu, List<MisRights> rightsList, List<MisMenuShortcut> menuShortcutList,bool isSuperManager, ref bool hasChild)
        {
            // 子菜单在本身有权限或仍有可见子项时保留,否则移除,并移除指向它的快捷方式;
            // hasChild 表示 menu 是否还有可见子项
            hasChild = false;
            // A menu without a ChildList is treated as a leaf, and hasChild stays false.
            if ( menu.ChildList == null )
                return;
            // ToArray copies the children, so removing from menu.ChildList inside the loop does
            // not break the enumeration. The menu passed in is never removed itself; only its
            // children are.
            foreach ( var child in menu.ChildList.ToArray() ) {
                bool childHasChild = false;
                // Pruning runs bottom-up, so childHasChild tells whether any grandchild survived.
                HideNoRightsEntitys( child, rightsList, menuShortcutList, isSuperManager, ref childHasChild );
                // Example: child 7 has no right entry but grandchild 9 has one, so 7 stays visible
                // through 9. With rightsList null and isSuperManager false, no child survives.
                bool visible = isSuperManager || childHasChild || ( rightsList != null && rightsList.Exists( r => r.MenuID == child.ID ) );
                if ( visible ) {
                    hasChild = true;
                    continue;
                }
                // The removal changes the caller's tree in place.
                menu.ChildList.Remove( child );
                // Shortcuts are matched by MenuUrl equal to the removed menu's DefaultUrl, so a
                // menu with no DefaultUrl removes none. The shortcuts of its descendants were
                // already removed in the recursive call.
                if ( menuShortcutList != null && !string.IsNullOrEmpty( child.DefaultUrl ) )
                    menuShortcutList.RemoveAll( s => s.MenuUrl == child.DefaultUrl );
            }
        }

        /// <summary>
        /// 删除指定子树
        /// </summary>
        public bool DeleteAll(int id)
        {
            // 删除菜单 id 及其全部下级
            DbParamCollection pms = new DbParamCollection();
            // Every menu of the project is loaded, whatever its IsDelete or IsEnabled, and the
            // subtree is walked in memory.
            pms.Add( "ProjectID", DbType.Int32, ProjectContext.CurrentID );
            List<MisMenu> all = GetEntitys( "ProjectID=@ProjectID", pms );
            var idList = new List<int> { id };
            // idList grows while i walks it breadth-first. Example: id 1, menu 5 under 1 and menu
            // 8 under 5 give [1, 5, 8]. Contains keeps IDs unique, so a parent cycle still ends
            // the walk.
            for ( int i = 0; i < idList.Count; i++ ) {
                foreach ( var m in all )
                    if ( m.ParentID == idList[i] && !idList.Contains( m.ID ) )
                        idList.Add( m.ID );
            }
            // ProjectID is also in the WHERE clause, so an id from another project deletes
            // nothing. The result is true when at least one row was removed.
            return Execute( "DELETE FROM mis_Menu WHERE ProjectID=@ProjectID AND ID IN @IDList", new { ProjectID = ProjectContext.CurrentID, IDList = idList } ) > 0;
        }

        /// <summary>
        /// 更新所有项
        /// </summary>
        public bool UpdateAll(bool isParentIDTheSame = false)
        {
            // 重算当前项目全部菜单的父ID分支路径,并按现有顺序重排顺序号:
            // isParentIDTheSame 为 true 时全部统一编号,否则在同一父节点下编号
            DbParamCollection pms = new DbParamCollection();
            pms.Add( "ProjectID", DbType.Int32, ProjectContext.CurrentID );
            // Ordering by Sort, then ID, fixes the sequence that the renumbering below follows.
            List<MisMenu> all = GetEntitys( "ProjectID=@ProjectID", pms, new OrderByField( "Sort" ), new OrderByField( "ID" ) );
            var paramList = new List<DbParamInfo>();
            // Paths are computed first. Each changed row adds an UPDATE to paramList, and the
            // whole list runs once at the end.
            foreach ( var m in all )
                SetParentIDBranchPath( m, all, paramList );
            var sortNo = new Dictionary<int, int>();
            foreach ( var m in all ) {
                // Key 0 puts every menu on one counter; otherwise each ParentID has its own
                // counter. Example: top-level menus with Sort 3 and 7 become 1 and 2, and children
                // of menu 1 with Sort 2 and 5 also become 1 and 2.
                int key = isParentIDTheSame ? 0 : m.ParentID;
                int sort;
                sortNo[key] = sort = ( sortNo.ContainsKey( key ) ? sortNo[key] : 0 ) + 1;
                // Only menus whose number changed get an UPDATE, so paramList can end up empty.
                if ( m.Sort != sort ) {
                    m.Sort = sort;
                    DbParamCollection sortPms = new DbParamCollection();
                    sortPms.Add( "ID", DbType.Int32, m.ID );
                    sortPms.Add( "Sort", DbType.Int32, sort );
                    paramList.Add( new DbParamInfo( "UPDATE mis_Menu SET Sort=@Sort WHERE ID=@ID", sortPms ) );
                }
            }
            // Path and sort updates run together in one BatchExecute call, whose result is
            // returned.
            return BatchExecute( paramList );
        }

        /// <summary>
        /// 递归查询父级id分支路径，结果带反斜杠
        /// </summary>
        private void SetParentIDBranchPath(MisMenu m, List<MisMenu> o, List<DbParamInfo> paramList)
        {
            // ids holds the ancestors top first, because each parent found is inserted at the
            // front.
            var ids = new List<int>();
            var parent = o.Find( n => n.ID == m.ParentID );
            // The walk stops when no menu has the parent's ID (as with ParentID 0), when it
            // reaches the menu itself, or when an ID repeats, so a cycle cannot loop forever.
            while ( parent != null && parent.ID != m.ID && !ids.Contains( parent.ID ) ) {
                ids.Insert( 0, parent.ID );
                int parentID = parent.ParentID;
                parent = o.Find( n => n.ID == parentID );
            }
            // Example: menu 12 under 4, which is under 3, gives ids [3, 4] and the path \3\4\.
            string path = "\\";
            foreach ( var id in ids )
                path += id + "\\";
            // An unchanged path queues no UPDATE.
            if ( m.ParentIDBranchPath == path )
                return;
            m.ParentIDBranchPath = path;
            DbParamCollection pms = new DbParamCollection();
            pms.Add( "ID", DbType.Int32, m.ID );
            pms.Add( "ParentIDBranchPath", DbType.String, path );
            paramList.Add( new DbParamInfo( "UPDATE mis_Menu SET ParentIDBranchPath=@ParentIDBranchPath WHERE ID=@ID", pms ) );
        }
    }
}
