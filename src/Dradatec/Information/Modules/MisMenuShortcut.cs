/*
 * Maps a menu-shortcut record (mis_MenuShortcut) onto BaseMapper in the same way as the menu
 * entity, but the shortcut has no parent, sort order or tree fields. It holds a name, symbol, icon
 * URL and menu URL, and new instances have IsEnabled and IsExternal set to true.
 */
using Util.Common;
using Util.Database;
using Util.Mapping;

namespace Dradatec.Information.Modules
{
    /// <summary>
    /// 菜单快捷方式表
    /// </summary>
    public class MisMenuShortcut : BaseMapper<MisMenuShortcut>
    {
        #region 数据库连接配置

        /// <summary>
        /// 数据库读连接配置。派生类返回具体的配置项。
        /// </summary>
        protected override DbConfig DbReadConfig
        {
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
            get { return "mis_MenuShortcut"; }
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
        public string IconUrl {get; set; }

        /// <summary>
        /// 菜单地址
        /// </summary>
        public string MenuUrl {get; set; }

        /// <summary>
        /// 是否启用
        /// </summary>
        public bool IsEnabled {get; set; } = true;

        /// <summary>
        /// 是否是外部系统功能
        /// </summary>
        public bool IsExternal {get; set; } = true;

        /// <summary>
        /// 时间戳
        /// </summary>
        public string UpdateFlag {get; set; }

        /// <summary>
        /// 添加时间
        /// </summary>
        public System.DateTime? AddTime { get; set; }

        /// <summary>
        /// 更新时间
        /// </summary>
        public System.DateTime? UpdateTime { get; set; }

        /// <summary>
        /// 全部字段，格式：[name],[sort]，带[]，以逗号分隔
        /// </summary>
        public override string AllFields
        {
            get { return "[ID],[ProjectID],[Name],[NavSymbol],[IconUrl],[MenuUrl],[IsEnabled],[IsExternal],[UpdateFlag],[AddTime],[UpdateTime]"; }
        }

        /// <summary>
        /// 实体转换
        /// </summary>
        protected override MisMenuShortcut ConvertEntity(System.Data.IDataReader reader)
        {
            var model = new MisMenuShortcut();
            model.ID = reader.ToValue<int>( "ID" );
            model.ProjectID = reader.ToValue<int>( "ProjectID" );
            model.Name = reader["Name"].ToStringTrim();
            model.NavSymbol = reader["NavSymbol"].ToStringTrim();
            model.IconUrl = reader["IconUrl"].ToStringTrim();
            model.MenuUrl = reader["MenuUrl"].ToStringTrim();
            model.IsEnabled = reader.ToValue<bool>( "IsEnabled" );
            model.IsExternal = reader.ToValue<bool>( "IsExternal" );
            model.UpdateFlag = reader["UpdateFlag"].ToStringTrim();
            model.AddTime = reader.ToValue<System.DateTime?>( "AddTime" );
            model.UpdateTime = reader.ToValue<System.DateTime?>( "UpdateTime" );
            return model;
        }

        /// <summary>
        /// 字段转换
        /// </summary>
        protected override System.Collections.Generic.List<DbFieldInfo> ConvertFields(MisMenuShortcut model)
        {
            var list = new System.Collections.Generic.List<DbFieldInfo>();
            list.Add( ",ProjectID", model.ProjectID );
            list.Add( ",Name", model.Name );
            list.Add( ",NavSymbol", model.NavSymbol );
            list.Add( ",IconUrl", model.IconUrl );
            list.Add( ",MenuUrl", model.MenuUrl );
            list.Add( ",IsEnabled", model.IsEnabled );
            list.Add( ",IsExternal", model.IsExternal );
            list.Add( ",UpdateFlag", model.UpdateFlag );
            list.Add( ",AddTime", model.AddTime );
            list.Add( ",UpdateTime", model.UpdateTime );
            return list;
        }

        #endregion
    }
}
