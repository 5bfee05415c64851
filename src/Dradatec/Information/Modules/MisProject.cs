/*
 * Maps rows of the mis_Project table to MisProject objects and back for the BaseMapper base, with
 * reads and writes both pointed at InformationDbConfig.Config. ConvertEntity builds an entity from
 * a data reader, filling each property from its column. ConvertFields turns an entity into the
 * column list used for writes, leaving out ID. The class also exposes the project number from the
 * Project.ID app setting, parsed once and cached for the process, and a query for the highest
 * project ID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using Util.Database;
using Util.Mapping;

namespace Dradatec.Information.Modules
{
    /// <summary>
    /// 项目 - OM
    /// </summary>
    public class MisProject : BaseMapper<MisProject>
    {
        /// <summary>
        /// 日志数据库直接读取配置
        /// </summary>
        protected override DbConfig DbReadConfig
        {
            get { return InformationDbConfig.Config; }
        }

        /// <summary>
        /// 日志数据库直接写入配置
        /// </summary>
        protected override DbConfig DbWriteConfig
        {
            get { return InformationDbConfig.Config; }
        }

        /// <summary>
        /// 表名
        /// </summary>
        public override string TableName
        {
            get { return "mis_Project"; } 
        }

        /// <summary>
        /// ID
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }

        /// <summary>
        /// 版本号
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// 是否启动
        /// </summary>
        public bool IsEnabled { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime DatCreate { get; set; }

        /// <summary>
        /// 代码生成控制字符
        /// </summary>
        public string UpdateFlag { get; set; }

        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime? UpdateTime { get; set; }

        /// <summary>
        /// 是否为当前项目(appSettings "Project.ID")
        /// </summary>
        public bool IsCurrent { get { return ID == Util.Service.Entities.ProjectContext.CurrentID; } }

        /// <summary>
        /// When referenced any table, indicates all fields that must be included.
        /// <para>引用任意表时，需包含的所有字段，用于左联表时查询。</para>
        /// </summary>
        public override string AllFields
        {
            get { return "mis_Project.*"; }
        }

        /// <summary>
        /// 转换为实体
        /// </summary>
        /// <param name="reader">数据读取器</param>
        protected override MisProject ConvertEntity( IDataReader reader )
        {
            MisProject entity = new MisProject();
            // Each column is read only when GetOrdinal does not report -1; otherwise the property
            // keeps its type default, so a query that selects only some columns still yields an
            // entity. For example, a select of only ID and Name leaves Version null and IsEnabled
            // false.
            entity.ID = reader.GetOrdinal( "ID" ) == -1 ? default(int) : reader.GetValue<int>( "ID" );
            entity.Name = reader.GetOrdinal( "Name" ) == -1 ? default(string) : reader.GetValue<string>( "Name" );
            entity.Remark = reader.GetOrdinal( "Remark" ) == -1 ? default(string) : reader.GetValue<string>( "Remark" );
            entity.Version = reader.GetOrdinal( "Version" ) == -1 ? default(string) : reader.GetValue<string>( "Version" );
            entity.IsEnabled = reader.GetOrdinal( "IsEnabled" ) == -1 ? default(bool) : reader.GetValue<bool>( "IsEnabled" );
            entity.DatCreate = reader.GetOrdinal( "DatCreate" ) == -1 ? default(DateTime) : reader.GetValue<DateTime>( "DatCreate" );
            entity.UpdateFlag = reader.GetOrdinal( "UpdateFlag" ) == -1 ? default(string) : reader.GetValue<string>( "UpdateFlag" );
            // UpdateTime goes through ToValue with no ordinal guard, so how a missing or NULL
            // column is handled rests on ToValue rather than on the -1 check used above.
            entity.UpdateTime = reader.ToValue<DateTime?>( "UpdateTime" );
            return entity;
        }

        /// <summary>
        /// 转换为字典列表
        /// </summary>
        /// <param name="model">实体</param>
        protected override List<DbFieldInfo> ConvertFields( MisProject model )
        {
            // ID is not added, so the list carries only the seven other columns and never writes
            // the key; a new column needs a line here as well as in ConvertEntity.
            DbFieldBuilder builder = new DbFieldBuilder();
            builder.Add( "Name", model.Name );
            builder.Add( "Remark", model.Remark );
            builder.Add( "Version", model.Version );
            builder.Add( "IsEnabled", model.IsEnabled );
            builder.Add( "DatCreate", model.DatCreate );
            builder.Add( "UpdateFlag", model.UpdateFlag );
            builder.Add( "UpdateTime", model.UpdateTime );
            return builder.Fields;
        }

        /// <summary>
        /// The true flag makes the first read of Value thread-safe, so the setting is read and
        /// parsed once per process and later edits to appSettings are not seen. A missing or
        /// non-numeric value gives 0: "12" becomes 12, while "abc" or an absent key becomes 0.
        /// </summary>
        static Lazy<int> lazyProjectID = new Lazy<int>( () =>
        {
            string value = System.Configuration.ConfigurationManager.AppSettings["Project.ID"];
            int projectID;
            if ( int.TryParse( value, out projectID ) ) return projectID;
            else return 0;
        }, true );

        /// <summary>
        /// 当前项目ID
        /// </summary>
        public static int CurrentProjectID {
            get { return lazyProjectID.Value; }
        }

        /// <summary>
        /// 获取最大项目标识
        /// </summary>
        public int GetMaxID()
        {
            // ISNULL turns the NULL that Max yields on an empty table into 0, so an empty table
            // returns 0 rather than a NULL that the int conversion would have to handle.
            return Scalar<int>( "select ISNULL(Max(ID),0) from mis_Project" );
        }
    }
}
