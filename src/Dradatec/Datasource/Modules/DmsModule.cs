/*
 * Maps the module definition table through BaseMapper, reading through the configured read
 * connection and writing through the write connection. AllFields is the one list that drives both
 * directions: ConvertEntity walks it to copy each column onto the property of the same name, and
 * ConvertFields walks it to produce column-value pairs. A column added to it therefore needs a
 * property with exactly that name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Util.Database;
using Util.EntityMapping;
using Dradatec.Datasource.Config;

namespace Dradatec.Datasource.Modules
{
    /// <summary>
    /// 动态模型(模块):一个数据表及其列表、查询、编辑设置
    /// </summary>
    public class DmsModule : BaseMapper<DmsModule>
    {
        protected override DbConfig DbReadConfig { get { return CoreConfig.GetDbReadConfig(); } }
        protected override DbConfig DbWriteConfig { get { return CoreConfig.GetDbWriteConfig(); } }
        public override string TableName { get { return DbSchema.DmsModule; } }
        /// <summary>
        /// Each name, after trimming the spaces around it, must match a property name exactly;
        /// otherwise GetProperty returns null and the conversions below fail.
        /// </summary>
        public override string AllFields
        {
            get { return "ID, TabName, Title, Description, Status, DatCreate, IsCanImport, IsCanExport, IsCanPaging, PrimaryKey, ListFields, SearchFields, InsertFields, UpdateFields, SearchHtml, InsertHtml, UpdateHtml, Sort, IsCanDelete, IsCanUpdate, IsCanInsert, InsertRelations, UpdateRelations, DeleteRelations, EditFrameSize, OrderBy"; }
        }

        public int ID { get; set; }
        /// <summary>数据表名</summary>
        public string TabName { get; set; }
        /// <summary>模型名称</summary>
        public string Title { get; set; }
        public string Description { get; set; }
        /// <summary>状态:1启用,0停用</summary>
        public int Status { get; set; }
        public DateTime DatCreate { get; set; }
        public bool IsCanImport { get; set; }
        public bool IsCanExport { get; set; }
        public bool IsCanPaging { get; set; }
        /// <summary>数据表主键列</summary>
        public string PrimaryKey { get; set; }
        public string ListFields { get; set; }
        public string SearchFields { get; set; }
        public string InsertFields { get; set; }
        public string UpdateFields { get; set; }
        public string SearchHtml { get; set; }
        public string InsertHtml { get; set; }
        public string UpdateHtml { get; set; }
        public int Sort { get; set; }
        public bool IsCanDelete { get; set; }
        public bool IsCanUpdate { get; set; }
        public bool IsCanInsert { get; set; }
        public string InsertRelations { get; set; }
        public string UpdateRelations { get; set; }
        public string DeleteRelations { get; set; }
        public string EditFrameSize { get; set; }
        public string OrderBy { get; set; }

        /// <summary>
        /// 转换成实体(各列按同名属性的类型转换)
        /// </summary>
        protected override DmsModule ConvertEntity( IDataReader reader )
        {
            // The listed columns are then assigned onto the instance returned by Create, one by
            // one.
            var info = Create( reader, true );
            foreach ( var name in AllFields.Split( ',' ) )
            {
                var p = typeof( DmsModule ).GetProperty( name.Trim() );
                var value = reader[p.Name];
                // A null or DBNull column leaves the property at whatever value it already has.
                if ( value != null && value != DBNull.Value )
                    p.SetValue( info, p.PropertyType == typeof( bool ) ? Convert.ToInt32( value ) != 0 : Convert.ChangeType( value, p.PropertyType ), null );
            }
            return info;
        }

        /// <summary>
        /// 转换成字段列表
        /// </summary>
        protected override List<DbFieldInfo> ConvertFields( DmsModule model )
        {
            var info = CreateFields();
            foreach ( var name in AllFields.Split( ',' ) )
                info.Add( name.Trim(), typeof( DmsModule ).GetProperty( name.Trim() ).GetValue( model, null ) );
            return info;
        }
    }
}
