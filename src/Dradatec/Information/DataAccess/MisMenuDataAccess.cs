/*
 * Reads and writes MIS_MENU rows that form a menu tree for each system, where a row's PARENT_ID
 * points at another row's ID and FindList uses 0 by default for the top level. The overridden
 * properties and the two Convert methods let the base mapper move rows to and from MisMenuEntity.
 * The public methods build on its Find, Exists and Delete to check sibling names, get the highest
 * sort number, list one level or a whole subtree, and delete a subtree. The private recursion
 * walks parent links over a list already loaded into memory, so each subtree query loads the
 * system's menus once. UpdateAll builds rights entities for every menu from its comma-separated
 * CONTROLL_ACTION.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

using Util.Database;
using Util.EntityMapping;
using Util.Environment;
using Util.Exceptions;

using Dradatec.Information.Entitys;

namespace Dradatec.Information.DataAccess
{
    /// <summary>
    /// 系统菜单数据访问
    /// （必须继承BaseMapper类，否则无法解析该类）
    /// </summary>
    /// <remarks>
    /// 公共类代码生成工具自动生成
    /// 摘要：实现各自功能代码
    /// </remarks>
    public class MisMenuDataAccess : BaseMapper<MisMenuEntity>
    {
        #region 属性重写
        /// <summary>
        /// 读库配置
        /// </summary>
        protected override DbConfig DbReadConfig
        {
            // Reads and writes use the same connection configuration.
            get { return Dradatec.Common.Global.LinkInformation; }
        }
        /// <summary>
        /// 写库配置
        /// </summary>
        protected override DbConfig DbWriteConfig
        {
            get { return Dradatec.Common.Global.LinkInformation; }
        }
        /// <summary>
        /// 数据库表名
        /// </summary>
        public override string TableName
        {
            get { return "MIS_MENU"; }
        }
        /// <summary>
        /// 所有字段
        /// </summary>
        public override string AllFields
        {
            get
            {
                // This column list is used in hand-written selects such as FindList, so it must
                // name the same columns that ConvertEntity reads and ConvertFields writes.
                return @"ID, SYS_ID, PARENT_ID, TEXT, URL, IS_ENABLED, C_CODE, C_ORDER_NO, C_ADMNUSER,
                            C_ADMNDATE, C_MODIUSER, C_MODIDATE, CONTROLL_ACTION ";
            }
        }
        /// <summary>
        /// 转换为实体
        /// </summary>
        /// <param name="reader">数据读取器</param>
        /// <returns>数据实体</returns>
        protected override MisMenuEntity ConvertEntity(IDataReader reader)
        {
            // Maps one reader row onto an entity by column name. SYS_ID lands in ProjectID, and
            // C_ORDER_NO is read as a decimal, so sort numbers may carry fractions.
            MisMenuEntity entity = new MisMenuEntity
            {
                Id = GetValue<System.Int32>( reader, "ID" ),
                ProjectID = GetValue<System.Int32>( reader, "SYS_ID" ),
                ParentId = GetValue<System.Int32>( reader, "PARENT_ID" ),
                Text = GetValue<System.String>( reader, "TEXT" ),
                Url = GetValue<System.String>( reader, "URL" ),
                IsEnabled = GetValue<System.Int32>( reader, "IS_ENABLED" ),
                Code = GetValue<System.String>( reader, "C_CODE" ),
                OrderNo = GetValue<System.Decimal>( reader, "C_ORDER_NO" ),
                AdmnUser = GetValue<System.Int32>( reader, "C_ADMNUSER" ),
                AdmnDate = GetValue<System.DateTime>( reader, "C_ADMNDATE" ),
                ModiUser = GetValue<System.Int32>( reader, "C_MODIUSER" ),
                ModiDate = GetValue<System.DateTime>( reader, "C_MODIDATE" ),
                ControllAction = GetValue<System.String>( reader, "CONTROLL_ACTION" )
            };
            return entity;
        }
        /// <summary>
        /// 转换为字段列表
        /// </summary>
        /// <param name="model">数据实体</param>
        /// <returns>字段列表</returns>
        protected override List<DbFieldInfo> ConvertFields(MisMenuEntity model)
        {
            // Pairs each column with the entity value the base mapper writes; the names must match
            // AllFields exactly.
            List<DbFieldInfo> list = new List<DbFieldInfo>()
            {
                new DbFieldInfo("ID", model.Id ),
                new DbFieldInfo("SYS_ID", model.ProjectID ),
                new DbFieldInfo("PARENT_ID", model.ParentId ),
                new DbFieldInfo("TEXT", model.Text ),
                new DbFieldInfo("URL", model.Url ),
                new DbFieldInfo("IS_ENABLED", model.IsEnabled ),
                new DbFieldInfo("C_CODE", model.Code ),
                new DbFieldInfo("C_ORDER_NO", model.OrderNo ),
                new DbFieldInfo("C_ADMNUSER", model.AdmnUser ),
                new DbFieldInfo("C_ADMNDATE", model.AdmnDate ),
                new DbFieldInfo("C_MODIUSER", model.ModiUser ),
                new DbFieldInfo("C_MODIDATE", model.ModiDate ),
                new DbFieldInfo("CONTROLL_ACTION", model.ControllAction )
            };
            return list;
        }
        #endregion

        #region 设置实体
        /// <summary>
        /// 设置数据实体
        /// </summary>
        /// <param name="entity">数据实体</param>
        /// <returns>当前数据访问对象</returns>
        public new MisMenuDataAccess SetEntity( MisMenuEntity entity )
        {
            // Hides the base method only to return this derived type, so a call such as new
            // MisMenuDataAccess().SetEntity(menu) can be chained with members of this class.
            base.SetEntity( entity );
            return this;
        }
        #endregion

        #region 获取数据列表
        /// <summary>
        /// 检测菜单名称是否存在
        /// </summary>
        /// <param name="projectID">系统ID</param>
        /// <param name="menu">菜单实体</param>
        /// <returns>存在返回true</returns>
        public bool Exists( int projectID, MisMenuEntity menu )
        {
            // A name counts as taken only among siblings, meaning the same system and the same
            // parent. The o.Id != menu.Id test leaves the menu itself out, so saving an existing
            // menu under its own name does not report a clash.
            return Exists( o => o.ProjectID == projectID && o.ParentId == menu.ParentId && o.Text == menu.Text && o.Id != menu.Id );
        }
        #endregion

        #region 获取排序号
        /// <summary>
        /// 查找最大排序号,第一级的菜单不需要为子级排序号
        /// </summary>
        /// <param name="projectID">系统ID</param>
        /// <param name="id">根节点为0</param>
        /// <returns></returns>
        public int FindMaxSort( int projectID, int id )
        {
            // Reads the OrderNo of the direct children of id, and DefaultIfEmpty makes an empty
            // level yield 0 instead of making Max throw. Convert.ToInt32 on a decimal rounds to
            // the nearest integer with ties to even, so a maximum of 2.5 returns 2 and 3.5 returns
            // 4.
            return Convert.ToInt32( Find( w => w.ProjectID == projectID && w.ParentId == id ).Select( o => o.OrderNo ).DefaultIfEmpty().Max() );
        }
        #endregion

        #region 删除菜单
        /// <summary>
        /// 删除菜单及其所有下级菜单
        /// </summary>
        /// <param name="projectID">系统ID</param>
        /// <param name="id">菜单ID</param>
        public bool DeleteAll( int projectID, int id )
        {
            // The menu must exist in this system; otherwise a SoftException with the no-data
            // message is thrown before anything is deleted.
            var menu = Find( p => p.ProjectID == projectID && p.Id == id ).FirstOrDefault();
            if ( menu == null ) throw new SoftException( Resources.Message.NoData );
            // Loads every menu of the system once, so that recursion can find all descendants in
            // memory.
            var list = Find( w => w.ProjectID == projectID );
            List<MisMenuEntity> mlist = new List<MisMenuEntity>();
            recursion( menu.Id, list, mlist );
            List<int> idList = mlist.Select( p => p.Id ).ToList();
            // The descendant list leaves out the starting menu, so its id is added here. For
            // example, menu 5 with child 8 and grandchild 9 gives ids 8, 9, 5, which a single
            // Delete removes.
            idList.Add( menu.Id );
            return Delete( o => idList.Contains( o.Id ) );
        }
        #endregion

        #region 获取菜单列表
        /// <summary>
        /// 获取菜单列表,父节点为0时只获取一级列表
        /// </summary>
        /// <param name="projectID">系统ID</param>
        /// <param name="parentID">父节点ID</param>
        /// <param name="isOnlyEnabled">是否只获取启用的，否则全部</param>
        /// <returns>菜单集合</returns>
        public List<MisMenuEntity> FindList( int projectID, int parentID = 0, bool isOnlyEnabled = true )
        {
            // Both values are bound to the ? placeholders in order, projectID then parentID, so
            // only the direct children of parentID come back.
            string filter = string.Format( @"select {0} from {1} where SYS_ID = ? and PARENT_ID = ?", AllFields, TableName );
            var list = Find( filter, projectID, parentID );
            // The enabled filter (IsEnabled equal to 1) and the ordering by OrderNo run in memory
            // on the fetched rows.
            if ( isOnlyEnabled )
                return list.Where( p => p.IsEnabled == 1 ).OrderBy( o => o.OrderNo ).ToList();
            else
                return list.OrderBy( o => o.OrderNo ).ToList();
        }
        /// <summary>
        /// 获取下级菜单列表
        /// </summary>
        /// <param name="projectID">系统ID</param>
        /// <param name="parentID">父节点ID</param>
        /// <param name="isOnlyEnabled">是否只获取启用的，否则全部</param>
        /// <returns>菜单集合</returns>
        public List<MisMenuEntity> FindChildList( int projectID, int parentID = 0, bool isOnlyEnabled = true )
        {
            // Unlike FindList, this returns every descendant of parentID at any depth, not only
            // its direct children; with parentID 0 that is every menu reachable from the top
            // level.
            var list = Find(w => w.ProjectID == projectID);
            List<MisMenuEntity> mlist = new List<MisMenuEntity>();
            recursion( parentID, list, mlist );
            // Enabled filtering happens after the walk, so an enabled item below a disabled parent
            // is still returned.
            if ( isOnlyEnabled )
                return mlist.Where( p => p.IsEnabled == 1 ).OrderBy( o => o.OrderNo ).ToList();
            else
                return mlist.OrderBy( o => o.OrderNo ).ToList();
        }
        /// <summary>
        /// 使用递归获取菜单子节点
        /// </summary>
        private void recursion( int parentID, List<MisMenuEntity> olist, List<MisMenuEntity> mlist )
        {
            // Appends all children of parentID, then descends into each of them, so a level's
            // items come before their own children in mlist. Parent links must form a tree,
            // because the walk ends only when a level has no children.
            var list = olist.Where( w => w.ParentId == parentID ).ToList();
            mlist.AddRange( list );
            foreach ( var item in list )
            {
                //递归
                recursion( item.Id, olist, mlist );
            }
        }
        #endregion

        #region 刷新所有权限信息
        /// <summary>
        /// 刷新所有权限信息
        /// </summary>
        public bool UpdateAll()
        {
            // The rights rows with ProjectId -99 are loaded once, so that each generated entity is
            // matched in memory rather than by one query per menu.
            var menuList = Find( "" );
            var rightsList = new MisRightsDataAccess().Find(w => w.ProjectId == -99);
            foreach(var menu in menuList)
            {
                //策略
                var menus = ( menu.ControllAction ?? "" ).Split( ',' );
                foreach ( var item in menus )
                {
                    if (string.IsNullOrWhiteSpace( item )) continue;
                    var rightsEntity = new MisRightsEntity
                    {
                        ProjectId = menu.ProjectID,
                        RoleId = -99,
                        RightsInfoId = Convert.ToInt64( menu.Id.ToString() + "000000" ) + Fn.Loop( 0, 999999 ),
                        IsDenied = 0,
                        AdmnUser = -1,
                        AdmnDate = DateTime.Now,
                        ModiUser = -1,
                        ModiDate = DateTime.Now
                    };
                    FillMenuRights( rightsEntity, menu, rightsList );
                }
                // Besides one entity per action, each menu gets a fixed entity whose RightsInfoId
                // ends in 999999, for example 12999999 for menu 12.
                var rightsEntityDefault = new MisRightsEntity
                {
                    ProjectId = menu.ProjectID,
                    RoleId = -99,
                    RightsInfoId = Convert.ToInt64(menu.Id.ToString() + "999999"),
                    IsDenied = 0,
                    AdmnUser = -1,
                    AdmnDate = DateTime.Now,
                    ModiUser = -1,
                    ModiDate = DateTime.Now
                };
                FillMenuRights( rightsEntityDefault, menu, rightsList );
            }
            // Returns true whenever no exception is thrown.
            return true;

        }
        /// <summary>
        /// 获取菜单下的权限
        /// </summary>
        private void FillMenuRights( MisRightsEntity rights, MisMenuEntity menu, List<MisRightsEntity> gList )
        {
            // Looks the RightsInfoId up in the preloaded list; the menu fields are copied in only
            // when no row has that id.
            var list = gList.Where( o => o.RightsInfoId == rights.RightsInfoId).ToList();
            if ( list.Count == 0 )
            {
                //没有原始数据，为新建
                if ( menu != null )
                {
                    rights.RightsInfo = menu.Text;
                    rights.MenuText = menu.Text;
                    rights.MenuCode = menu.Code;
                    rights.MenuPath = "";
                    rights.MenuOrder = menu.OrderNo.ToString();
                }
                // DataLevelId is set to -99 for every entity without an existing row, even when
                // menu is null.
                rights.DataLevelId = -99;
            }
            else
            {
                //有原始数据，保持原来数据
            }
        }
        #endregion
    }
}
