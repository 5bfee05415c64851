/*
 * Maps rows of mis_MenuShortcutAction onto the InformationMapper base. ConvertEntity builds an
 * instance from the ID and MenuId columns of a reader row, and ConvertFields gives only MenuId as
 * a written field.
 */
using System.Collections.Generic;
using System.Data;
using Util.Database;
using Util.Mapping;

namespace Dradatec.Information.Modules
{
    /// <summary>
    /// 菜单快捷方式的动作(随快捷方式删除)
    /// </summary>
    public class MisMenuShortcutAction : Dradatec.Information.Entitys.InformationMapper<MisMenuShortcutAction>
    {
        public override string TableName { get { return "mis_MenuShortcutAction"; } }

        public override string AllFields { get { return "ID,MenuId"; } }

        /// <summary>
        /// 主键
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// 快捷方式ID
        /// </summary>
        public int MenuId { get; set; }

        protected override MisMenuShortcutAction ConvertEntity( IDataReader reader )
        {
            return new MisMenuShortcutAction { ID = reader.ToValue<int>( "ID" ), MenuId = reader.ToValue<int>( "MenuId" ) };
        }

        protected override List<DbFieldInfo> ConvertFields( MisMenuShortcutAction model )
        {
            var list = new List<DbFieldInfo>();
            // ID is not listed, so MenuId is the only written field.
            list.Add( ",MenuId", model.MenuId );
            return list;
        }
    }
}
