/*
 * Maps a menu-shortcut record onto BaseMapper in the same way as the menu entity, but the shortcut
 * has no parent, sort order or tree fields. It holds a name, symbol, icon URL and menu URL, and
 * new instances have IsEnabled and IsExternal set to true. Every BaseMapper override here yields
 * null regardless of input.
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
            // Null for every instance, so no read connection setting is given.
            get { return null; }
        }

        /// <summary>
        /// 数据库写连接配置。派生类返回具体的配置项。
        /// </summary>
        protected override DbConfig DbWriteConfig
        {
            // Null for every instance, so no write connection setting is given.
            get { return null; }
        }

        #endregion

        #region 数据表名

        /// <summary>
        /// 表名
        /// </summary>
        public override string TableName
        {
            // The table name is null.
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
        /// 全部字段，格式：[name],[sort]，带[]，以逗号分隔
        /// </summary>
        public override string AllFields
        {
            // Yields null, not a field list.
            get { return null; }
        }

        /// <summary>
        /// 实体转换
        /// </summary>
        protected override MisMenuShortcut ConvertEntity(System.Data.IDataReader reader)
        {
            // The reader is not read, and each conversion produces null.
            return null;
        }

        /// <summary>
        /// 字段转换
        /// </summary>
        protected override System.Collections.Generic.List<DbFieldInfo> ConvertFields(MisMenuShortcut model)
        {
            // The model is ignored and null is returned.
            return null;
        }

        #endregion
    }
}
