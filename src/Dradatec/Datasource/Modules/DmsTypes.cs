/*
 * Holds the supporting types for data-management modules: permission and option enums, the
 * per-user ModuleItem wrapper, field and attachment types, the permission check, a parameterized
 * WHERE builder, single-row reads of module data and collection helpers. PermissionModel decides
 * each operation from a ModuleItem's rights level and its rights-row flags. WhereSqlClauseBuilder
 * turns column-value pairs into a WHERE clause with numbered Dapper parameters, which is used for
 * module queries and attachment reads. ReadIntermediaryService reads through DataController.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dapper;
using Util.Database;
using Util.Mapping;
using Dradatec.Datasource.Config;
using Dradatec.Datasource.Database;
using Dradatec.Datasource.Common;

namespace Dradatec.Datasource.Modules
{
    /// <summary>操作</summary>
    public enum OperateEnum { DataView, DataEdit, DataDelete, RelationView, RelationEdit, RelationDelete, DataInsert, DataImport }
    /// <summary>权限级别</summary>
    public enum RightsLevelEnum { None = 0, View = 1, Manage = 2 }
    /// <summary>管理范围:无、本组织、组织网络、指定目录</summary>
    public enum ScopeLevelEnum { None = 0, Own = 1, All = 2, Catalog = 3 }
    /// <summary>字段控件类型</summary>
    public enum ItemTypeEnum { Text, ImgUpload, Attachment, File, FileUpload, MediaFile, Relevance }
    /// <summary>是否允许增加关系数据</summary>
    public enum AllowAddEnum { No, Own, All }
    /// <summary>关联更新动作</summary>
    public enum ActionOptionEnum { Nothing }
    /// <summary>比较方式</summary>
    public enum CompareOptionEnum { Equal }
    /// <summary>逻辑连接</summary>
    public enum LogicOptionEnum { And, Or }

    /// <summary>
    /// 模块项:当前用户可用的模块(模块角色)
    /// </summary>
    public class ModuleItem
    {
        /// <summary>
        /// Filled on the first read of AllFields and reused afterwards; changes to the table's
        /// fields after that are not reflected on this item.
        /// </summary>
        List<FieldDef> _fields;
        public DmsModule Module { get; set; }
        public int ID { get { return Module.ID; } }
        public int ModuleID { get { return Module.ID; } }
        public string RoleKey { get { return Module.TabName; } }
        public string ModuleKey { get { return Module.TabName; } }
        public string DisplayName { get { return Module.Title; } }
        public bool IsDynamicModule { get { return true; } }
        /// <summary>当前用户在本模块的数据权限(dms_UserRights 行)</summary>
        public DmsUserRights Rights { get; set; }
        /// <summary>停用的模块、无权限行的用户无权限</summary>
        public RightsLevelEnum RightsLevel { get { return Module.Status == 0 || Rights == null ? RightsLevelEnum.None : Rights.RightsLevel; } }
        /// <summary>
        /// Only No or All is produced here, depending on the module's IsCanInsert.
        /// </summary>
        public AllowAddEnum AllowAdd { get { return Module.IsCanInsert ? AllowAddEnum.All : AllowAddEnum.No; } }
        /// <summary>数据表的全部字段</summary>
        public List<FieldDef> AllFields
        {
            // A table without a cached field list gives an empty list. Each FieldDef carries only
            // FieldName, with ID 0 and the default ElementType Text.
            get { return _fields ?? ( _fields = ( DataHelper.GetCacheSystemFieldList( Module.TabName ) ?? new List<SystemField>() ).Select( f => new FieldDef { FieldName = f.Name } ).ToList() ); }
        }
    }

    /// <summary>字段定义</summary>
    public class FieldDef
    {
        public int ID { get; set; }
        public string FieldName { get; set; }
        public FieldExtendInfo FieldExtend { get; set; } = new FieldExtendInfo();
    }

    /// <summary>字段扩展</summary>
    public class FieldExtendInfo
    {
        public ItemTypeEnum ElementType { get; set; }
    }

    /// <summary>表单字段控件</summary>
    public class FieldItem
    {
        public FieldDef Field { get; set; }
    }

    /// <summary>
    /// 附件:文件字段控件及 dms_File 中的附件行
    /// </summary>
    public class DmsFile : FieldItem
    {
        /// <summary>
        /// Read through reflection on the field named TabName by
        /// WhereSqlClauseBuilder.Select&lt;T&gt;, so the name must stay exactly TabName.
        /// </summary>
        public const string TabName = "dms_File";
        public string ID { get; set; }
        public int FieldID { get; set; }
        public object DataID { get; set; }
        public string Value { get; set; }
        public List<DmsFile> AttachmentValue { get; set; } = new List<DmsFile>();

        /// <summary>更新附件所属的字段与数据</summary>
        public void Update()
        {
            using ( var db = new DbExecutor( CoreConfig.GetDbWriteConfig() ) )
            {
                // The anonymous object's property names become @FieldID, @DataID and @ID; the
                // update runs on the write connection for the row whose id equals ID.
                db.Params = new DynamicParameters( new { FieldID, DataID, ID } );
                db.ExecuteSql( "UPDATE " + TabName + " SET FieldID = @FieldID, DataID = @DataID WHERE id = @ID" );
            }
        }
    }

    /// <summary>
    /// 权限模型:模块角色是否允许操作
    /// </summary>
    public class PermissionModel
    {
        public static PermissionModel Instance { get; } = new PermissionModel();

        public bool Operate( List<ModuleItem> roles, OperateEnum op, int moduleID )
        {
            // Takes the first role with this module ID. A missing module or the None level denies
            // every operation.
            var m = roles.Find( r => r.ModuleID == moduleID );
            if ( m == null || m.RightsLevel == RightsLevelEnum.None ) return false;
            // View operations need only IsSelectRights > 0 at any level above None, so a
            // View-level user with IsSelectRights 1 may view data and nothing else.
            if ( op == OperateEnum.DataView || op == OperateEnum.RelationView ) return m.Rights.IsSelectRights > 0;
            // Every other operation requires the Manage level.
            if ( m.RightsLevel != RightsLevelEnum.Manage ) return false;
            if ( op == OperateEnum.DataInsert ) return m.Rights.IsInsertRights > 0;
            if ( op == OperateEnum.DataImport ) return m.Rights.IsImportRights > 0;
            // The delete operations check IsDeleteRights; what remains, DataEdit and RelationEdit,
            // checks IsUpdateRights.
            return ( op == OperateEnum.DataDelete || op == OperateEnum.RelationDelete ? m.Rights.IsDeleteRights : m.Rights.IsUpdateRights ) > 0;
        }

        public static bool Operate( List<ModuleItem> roles, OperateEnum a, OperateEnum b, OperateEnum c, int moduleID )
        {
            return Instance.Operate( roles, a, moduleID );
        }
    }

    /// <summary>
    /// 条件子句构建:各项以 AND 或 OR 连接,值均为参数(列表值为 IN)
    /// </summary>
    public class WhereSqlClauseBuilder
    {
        public enum LinkOptionEnum { And, Or }
        /// <summary>
        /// Left at And when the parameterless constructor is used.
        /// </summary>
        readonly LinkOptionEnum link;
        readonly List<KeyValuePair<string, object>> items = new List<KeyValuePair<string, object>>();

        public WhereSqlClauseBuilder() { }

        /// <summary>由 列,值,列,值... 创建</summary>
        public WhereSqlClauseBuilder( LinkOptionEnum link, string[] keyValuePairs )
        {
            this.link = link;
            // Pairs are read two at a time, and a trailing column without a value is dropped:
            // {"A","1","B"} adds only A = "1". Values stay strings.
            for ( int i = 0; i + 1 < keyValuePairs.Length; i += 2 )
                AddItem( keyValuePairs[i], keyValuePairs[i + 1] );
        }

        public WhereSqlClauseBuilder AddItem( string column, object value )
        {
            items.Add( new KeyValuePair<string, object>( column, value ) );
            return this;
        }

        public WhereSqlClauseBuilder GetWhere() { return this; }

        /// <summary>" WHERE ..." 子句(无条件时为空串)</summary>
        public string ToSql( DynamicParameters pms )
        {
            var parts = new List<string>();
            foreach ( var item in items )
            {
                // Parameters are numbered w0, w1 in item order. For example, Status = 1 and ID =
                // [2, 3] joined with And give " WHERE <Status> = @w0 AND <ID> IN @w1", each column
                // quoted by SqlQuery.Quote.
                string name = "w" + parts.Count;
                // Any enumerable other than a string, such as an array or a list, uses IN, which
                // Dapper expands; a string stays a single value.
                parts.Add( SqlQuery.Quote( item.Key ) + ( item.Value is IEnumerable && !( item.Value is string ) ? " IN @" : " = @" ) + name );
                pms.Add( name, item.Value );
            }
            // The leading space lets the clause be appended straight after a SELECT; with no items
            // nothing is appended.
            return parts.Count == 0 ? "" : " WHERE " + string.Join( link == LinkOptionEnum.Or ? " OR " : " AND ", parts );
        }

        /// <summary>以给定的查询语句加上本条件</summary>
        public SqlBuilder Select( string selectSql )
        {
            var pms = new DynamicParameters();
            // The parameters that ToSql filled travel with the SQL inside the SqlBuilder.
            return new SqlBuilder().Append( selectSql + ToSql( pms ), pms );
        }

        /// <summary>按本条件查询附件表</summary>
        public List<T> Select<T>()
        {
            var pms = new DynamicParameters();
            // T must have a static TabName field, as DmsFile has; each row is then mapped to T by
            // Parse<T> on the read connection.
            var sql = "SELECT * FROM " + typeof( T ).GetField( "TabName" ).GetValue( null ) + ToSql( pms );
            using ( var db = new DbExecutor( CoreConfig.GetDbReadConfig() ) )
            {
                db.Params = pms;
                using ( var reader = db.ExecuteReader( sql ) )
                    return reader.Parse<T>().ToList();
            }
        }
    }

    /// <summary>
    /// 模块数据的读取请求
    /// </summary>
    public class ReadIntermediaryModel
    {
        public int ModuleID { get; set; }
        public string KeyColumn { get; set; }
        public List<string> Keys { get; set; }
        public object Value { get; set; }
        /// <summary>
        /// Every access creates a new, stateless service.
        /// </summary>
        public ReadIntermediaryService Service { get { return new ReadIntermediaryService(); } }

        public void FindAll( int moduleID, string keyColumn, List<string> keys )
        {
            // Sets Keys; ReadIntermediaryService.Find uses only ModuleID, KeyColumn and Value.
            ModuleID = moduleID; KeyColumn = keyColumn; Keys = keys;
        }

        public void FindKey( int moduleID, string column, object value )
        {
            // Sets the column and value that ReadIntermediaryService.Find filters on.
            ModuleID = moduleID; KeyColumn = column; Value = value;
        }
    }

    /// <summary>
    /// 读取服务:取模块数据表中一行的请求列值
    /// </summary>
    public class ReadIntermediaryService
    {
        public ReadIntermediaryResponse Find( ReadIntermediaryModel req )
        {
            var module = new DmsModule().GetModelByID( req.ModuleID );
            // A missing module gives a null row. Otherwise the row is the first one whose
            // KeyColumn equals Value, with no ordering applied.
            var row = module == null ? null : DataController.Instance.Rows( module, null, req.KeyColumn, req.Value ).FirstOrDefault();
            // Data is the matched row's KeyColumn value as a string, looked up without regard to
            // case.
            return new ReadIntermediaryResponse { Success = row != null, Data = row == null ? null : Convert.ToString( row[req.KeyColumn] ) };
        }
    }

    /// <summary>读取、操作的结果</summary>
    public class ReadIntermediaryResponse
    {
        public bool Success { get; set; }
        public string Message { get; set; }
        public string Data { get; set; }
    }

    /// <summary>
    /// 集合扩展
    /// </summary>
    public static class DmsExtensions
    {
        /// <summary>
        /// Runs the action on each item in enumeration order.
        /// </summary>
        public static void ForEach<T>( this IEnumerable<T> src, Action<T> action )
        {
            foreach ( var item in src ) action( item );
        }

        public static bool IsContain<T>( this T value, params T[] set )
        {
            // Uses default equality: 3.IsContain(1, 2, 3) is true, and an empty set gives false.
            return set.Contains( value );
        }

        /// <summary>把附件行(ID, FieldID, DataID)转为可更新的附件</summary>
        public static List<T> Select<T>( this IEnumerable src )
        {
            var list = new List<T>();
            foreach ( var o in src )
            {
                var file = new DmsFile();
                // Each source property is copied to the DmsFile property of the same name: ID is
                // converted to string, FieldID to int, and others are copied as they are. A source
                // property with no DmsFile counterpart throws.
                foreach ( var p in o.GetType().GetProperties() )
                    typeof( DmsFile ).GetProperty( p.Name ).SetValue( file, p.Name == "ID" ? Convert.ToString( p.GetValue( o, null ) ) : p.Name == "FieldID" ? Convert.ToInt32( p.GetValue( o, null ) ) : p.GetValue( o, null ), null );
                // The cast succeeds only when T is DmsFile or one of its base types.
                list.Add( (T)(object)file );
            }
            return list;
        }
    }
}
