/*
 * Maps the project-example record onto the table named by TableNames.MisProjectExample; its
 * properties are split across two partial declarations. ConvertEntity and ConvertFields walk the
 * AllFields list by reflection instead of naming columns one by one, so every name there must
 * equal a public property name. Create and ModifyAccess stamp the creation time and a fresh update
 * flag on the entity.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Util.Database;

namespace Dradatec.Information.Entitys
{
    /// <summary>
    /// 工程实例档(项目环境)在 mis_ProjectExample 上的映射,及后台与数据推送所用的列
    /// </summary>
    public partial class MisProjectExampleEntity : InformationMapper<MisProjectExampleEntity>
    {
        public override string TableName { get { return TableNames.MisProjectExample; } }

        /// <summary>
        /// 远程平台上的环境ID
        /// </summary>
        public long? ExampleID { get; set; }

        public ProjectState State { get; set; }

        public int OrderID { get; set; }

        /// <summary>
        /// 远程平台的接口公钥(同一公钥的环境只推送一次)
        /// </summary>
        public string APIPublic { get; set; }

        /// <summary>
        /// 是否已拉取(0 否,1 是)
        /// </summary>
        public int IsPulled { get; set; }

        /// <summary>
        /// 新建:创建时间为现在
        /// </summary>
        public void Create() { DatCreate = DateTime.Now; }

        /// <summary>
        /// 修改:换一个更新标志
        /// </summary>
        public void ModifyAccess() { UpdateFlag = Guid.NewGuid().ToString( "N" ); }

        public override string AllFields { get { return "ID,ProjectID,Name,ObjFlag,EncryptKey,EncryptType,ObjVersion,IsShareUserData,IsEnabled,DatCreate,DatValid,PullInterval,IsSettingPulled,IsMenuPulled,IsMenuShortcutPulled,IsRightsPulled,IsRightsPagePulled,IsRolePulled,IsRoleExtendPulled,IsRoleRightsPulled,IsUserPulled,IsUserRolePulled,UpdateFlag,DatLastPull,ExampleID,State,OrderID,APIPublic,IsPulled"; } }

        protected override MisProjectExampleEntity ConvertEntity( IDataReader reader )
        {
            var m = new MisProjectExampleEntity();
            foreach ( string name in AllFields.Split( ',' ) )
            {
                var property = typeof( MisProjectExampleEntity ).GetProperty( name );
                // Each raw column value is passed to DbExtensions.ConvertTo, closed over the
                // property's own type. This lets one loop handle the long?, bool, DateTime, string
                // and ProjectState properties alike.
                property.SetValue( m, typeof( DbExtensions ).GetMethod( "ConvertTo" ).MakeGenericMethod( property.PropertyType ).Invoke( null, new[] { reader[name] } ), null );
            }
            return m;
        }

        /// <summary>
        /// 除 ID 外的列;未设的日期不写
        /// </summary>
        protected override List<DbFieldInfo> ConvertFields( MisProjectExampleEntity model )
        {
            var builder = new DbFieldBuilder();
            foreach ( string name in AllFields.Split( ',' ) )
            {
                object value = typeof( MisProjectExampleEntity ).GetProperty( name ).GetValue( model, null );
                // ID is skipped, and so is any DateTime still at DateTime.MinValue. For example,
                // after Create() DatCreate is written, but an unset DatLastPull is left out. Enums
                // are written as their integer value, so ProjectState.Disabled becomes 1.
                if ( name != "ID" && !( value is DateTime && (DateTime)value == DateTime.MinValue ) )
                    builder.Add( name, value is Enum ? Convert.ToInt32( value ) : value );
            }
            return builder.Fields;
        }
    }

    /// <summary>
    /// 项目环境的状态
    /// </summary>
    public enum ProjectState
    {
        /// <summary>
        /// Normal is 0 and Disabled is 1; these are the values ConvertFields writes to State.
        /// </summary>
        Normal,
        Disabled
    }
}
