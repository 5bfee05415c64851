/*
 * Maps a menu record onto the BaseMapper base, with Depth and ChildList added so menus can be held
 * as a tree. Every override and helper here returns a constant, whatever its arguments: the
 * connection settings, table name, field list, reader conversion and field conversion are all
 * null. Exists and the two bulk updates report true, and GetMaxSort reports 0. LoadChildList,
 * HideNoRightsEntitys and SetParentIDBranchPath have empty bodies, so a hasChild flag passed by
 * ref comes back with the value it went in with. New instances start with IsEnabled, IsNavigation
 * and IsExternal set to true.
 */
using System.Collections.Generic;
using Util.Common;
using Util.Database;
using Util.Mapping;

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
            // Null for every instance, so BaseMapper receives no read connection setting from this
            // class.
            get { return null; }
        }

        /// <summary>
        /// 数据库写连接配置。派生类返回具体的配置项。
        /// </summary>
        protected override DbConfig DbWriteConfig
        {
            // Null for every instance, so BaseMapper receives no write connection setting either.
            get { return null; }
        }

        #endregion

        #region 数据表名

        /// <summary>
        /// 表名
        /// </summary>
        public override string TableName
        {
            // No table name is supplied; the getter yields null.
            get { return null; }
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
        /// 全部字段，格式：[name],[sort]，带[]，以逗号分隔
        /// </summary>
        public override string AllFields
        {
            // Yields null rather than a bracketed, comma-separated field list.
            get { return null; }
        }

        /// <summary>
        /// 实体转换
        /// </summary>
        protected override MisMenu ConvertEntity(System.Data.IDataReader reader)
        {
            // The reader is neither read nor advanced, and every call produces null instead of a
            // MisMenu.
            return null;
        }

        /// <summary>
        /// 字段转换
        /// </summary>
        protected override List<DbFieldInfo> ConvertFields(MisMenu model)
        {
            // The model is ignored and the result is null, not a list of DbFieldInfo.
            return null;
        }

        #endregion

        /// <summary>
        /// 深度
        /// </summary>
        public int Depth { get; set; }

        /// <summary>
        /// 子项列表
        /// </summary>
        public List<MisMenu> ChildList { get; set; }

        /// <summary>
        /// 判断菜单是否已经存在
        /// </summary>
        public bool Exists(MisMenu menu)
        {
            // Gives true for any argument, including null, without comparing Name or any other
            // field. A caller that treats true as a duplicate would therefore refuse every menu.
            return true;
        }

        /// <summary>
        /// 同级最大排序
        /// </summary>
        public int GetMaxSort(int id)
        {
            // Gives 0 for any id. A caller that takes the maximum plus one as the next sort number
            // would get 1 for every sibling, for example 0 + 1 = 1 each time.
            return 0;
        }

        /// <summary>
        /// 获取当前项目下的所有菜单
        /// </summary>
        /// <param name="isLoadChilds">加载子项</param>
        /// <param name="isSelectEnabled">是否只查询可用的</param>
        /// <param name="parentID">父级ID</param>
        public List<MisMenu> GetEntitysAll(bool isLoadChilds = false, bool isSelectEnabled = true, int parentID = 0)
        {
            // All three flags and parentID are ignored and the result is null, so callers must
            // handle a null list before iterating it.
            return null;
        }

        /// <summary>
        /// 递归查询菜单
        /// </summary>
        private void LoadChildList(MisMenu m, List<MisMenu> o)
        {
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

        }

        /// <summary>
        /// 删除指定子树
        /// </summary>
        public bool DeleteAll(int id)
        {
            // Reports success for any id and removes nothing.
            return true;
        }

        /// <summary>
        /// 更新所有项
        /// </summary>
        public bool UpdateAll(bool isParentIDTheSame = false)
        {
            // isParentIDTheSame has no effect, and the call reports success without changing any
            // row.
            return true;
        }

        /// <summary>
        /// 递归查询父级id分支路径，结果带反斜杠
        /// </summary>
        private void SetParentIDBranchPath(MisMenu m, List<MisMenu> o, List<DbParamInfo> paramList)
        {
        }
    }
}
