/*
 * Models one configuration entry scoped to a project, with a name, a string value, remarks and a
 * sort number, each a plain get/set over a private field. It overrides the configuration, table
 * name, field list and conversion members of BaseMapper<MisConfig>. Because Value is a string,
 * numeric or boolean settings are stored as text and must be parsed by whoever reads them. The
 * static GetConfigInfo<T> is the typed entry point; its new() constraint means T must have a
 * public parameterless constructor, so a settings class with only parameterized constructors will
 * not compile as T.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Util.Database;
using Util.Mapping;
using Util.Service.Entities;

namespace Dradatec.Information.Modules
{
    /// <summary>
    /// Mis_Config模型
    /// </summary>
    public class MisConfig: BaseMapper<MisConfig>
    {
        #region 父类实现
        /// <summary>
        /// 获取数据库读取配置
        /// </summary>
        protected override DbConfig DbReadConfig { get { return InformationDbConfig.Config; } }

        /// <summary>
        /// 获取数据库写入配置
        /// </summary>
        protected override DbConfig DbWriteConfig { get { return InformationDbConfig.Config; } }

        /// <summary>
        /// 设置或获取表名
        /// </summary>
        public override string TableName { get { return "mis_Config"; } }

        /// <summary>
        /// 获取全部字段构造的SQL脚本
        /// </summary>
        public override string AllFields { get { return "ProjectID,Name,Value,Remarks,Sort,ID," + string.Join( ",", WideColumns ); } }
        #endregion
        #region 字段映射
        /// <summary>
        /// An int, so an entry built without assigning a project reads as project 0.
        /// </summary>
        int _projectID;
        /// <summary>
        /// 设置或获取项目ID
        /// </summary>
        public int ProjectID {
            get { return _projectID; }
            set { _projectID = value; }
        }
        /// <summary>
        /// Name and Value are unchecked strings; the setters accept null, empty or duplicate names.
        /// </summary>
        string _name;
        /// <summary>
        /// 设置或获取配置名
        /// </summary>
        public string Name {
            get { return _name; }
            set { _name = value; }
        }
        string _value;
        /// <summary>
        /// 设置或获取配置值
        /// </summary>
        public string Value {
            get { return _value; }
            set { _value = value; }
        }
        string _remarks;
        /// <summary>
        /// 设置或获取备注
        /// </summary>
        public string Remarks {
            get { return _remarks; }
            set { _remarks = value; }
        }
        /// <summary>
        /// Defaults to 0, so entries whose order was never assigned all share the same position and
        /// tie with each other.
        /// </summary>
        int _sort;
        /// <summary>
        /// 设置或获取排序号
        /// </summary>
        public int Sort {
            get { return _sort; }
            set { _sort = value; }
        }
        /// <summary>
        /// 模型转换
        /// </summary>
        /// <param name="reader">数据读取器</param>
        protected override MisConfig ConvertEntity( IDataReader reader ) {
            var model = new MisConfig();
            model.ProjectID = reader.ToValue<int>( "ProjectID" );
            model.Name = reader["Name"].ToStringTrim();
            model.Value = reader["Value"].ToStringTrim();
            model.Remarks = reader["Remarks"].ToStringTrim();
            model.Sort = reader.ToValue<int>( "Sort" );
            model.ID = reader.ToValue<int>( "ID" );
            foreach ( var name in WideColumns ) {
                var property = typeof( MisConfig ).GetProperty( name );
                if ( reader[name] != null && reader[name] != DBNull.Value )
                    property.SetValue( model, Convert.ChangeType( reader[name], property.PropertyType ), null );
            }
            return model;
        }
        /// <summary>
        /// 模型转换
        /// </summary>
        /// <param name="model">数据模型</param>
        protected override List<DbFieldInfo> ConvertFields( MisConfig model ) {
            var list = new List<DbFieldInfo>();
            list.Add( ",ProjectID", model.ProjectID );
            list.Add( ",Name", model.Name );
            list.Add( ",Value", model.Value );
            list.Add( ",Remarks", model.Remarks );
            list.Add( ",Sort", model.Sort );
            return list;
        }
        #endregion
        #region 宽表设置列
        // 平台设置表单(Refer.ConfigController.Modify)按 ID 按列修改的设置,存于 mis_config 的同名列。
        static readonly string[] WideColumns = { "BackupDir", "UploadDir", "TempDir", "ImportDir", "ExportDir", "CustomSetting", "DateFormat",
            "UploadTypes", "DefaultSortField", "DefaultSortDirection", "DefaultPageSize", "UploadMaxSpace", "AdminPassword", "AdminPasswordEnable",
            "IsHtmlCache", "IsOAuth", "LimitAccounts", "LimitLoginMinutes", "LimitLoginTimes", "DbSettingJson", "OAuthSettingJson", "SmtpSettingJson" };
        public int ID { get; set; }
        public string BackupDir { get; set; }
        public string UploadDir { get; set; }
        public string TempDir { get; set; }
        public string ImportDir { get; set; }
        public string ExportDir { get; set; }
        public string CustomSetting { get; set; }
        public string DateFormat { get; set; }
        public string UploadTypes { get; set; }
        public string DefaultSortField { get; set; }
        public string DefaultSortDirection { get; set; }
        public int DefaultPageSize { get; set; }
        public int UploadMaxSpace { get; set; }
        public string AdminPassword { get; set; }
        public bool AdminPasswordEnable { get; set; }
        public bool IsHtmlCache { get; set; }
        public bool IsOAuth { get; set; }
        public int LimitAccounts { get; set; }
        public int LimitLoginMinutes { get; set; }
        public int LimitLoginTimes { get; set; }
        public string DbSettingJson { get; set; }
        public string OAuthSettingJson { get; set; }
        public string SmtpSettingJson { get; set; }
        #endregion
        #region 对象方法
        /// <summary>
        /// 获取配置信息
        /// </summary>
        /// <typeparam name="T">配置项类型</typeparam>
        public static T GetConfigInfo<T>() where T : new(){
            // 当前项目的配置行按 Name 对应 T 的可写属性,文本值转换为属性类型("0"/"1" 亦可作布尔值)。
            var info = new T();
            var rows = new MisConfig().GetEntitys( "ProjectID=@ProjectID", new DbParamCollection { { "ProjectID", DbType.Int32, ProjectContext.CurrentID } }, new OrderByField( "Sort" ) );
            foreach ( var row in rows ) {
                var property = typeof( T ).GetProperty( row.Name );
                if ( property == null || !property.CanWrite || property.GetSetMethod() == null )
                    continue;
                var type = Nullable.GetUnderlyingType( property.PropertyType ) ?? property.PropertyType;
                object value = row.Value;
                if ( type != typeof( string ) ) {
                    if ( string.IsNullOrEmpty( row.Value ) )
                        continue;
                    value = typeof( DbExtensions ).GetMethod( "ConvertTo" ).MakeGenericMethod( type ).Invoke( null, new object[] { row.Value } );
                }
                property.SetValue( info, value, null );
            }
            return info;
        }
        #endregion
    }
}
