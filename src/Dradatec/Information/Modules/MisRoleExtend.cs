/*
 * Represents one extra role setting as a key/value pair, together with the operator who recorded
 * it and its creation time. It overrides the read and write configs, table name, field list and
 * row and field conversion members of BaseMapper<MisRoleExtend>. Each column is a plain get/set
 * property over a private field, so values pass through unchanged and unset ones keep their type
 * defaults, except DatCreate, which starts at the time the record is made. RoleKey_SiteInfo is a key constant that callers can compare against RoleKey.
 * GetRoleExtends takes a user ID, not a role ID, and returns a list of these records.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Util.Database;
using Util.Mapping;

namespace Dradatec.Information.Modules
{
    /// <summary>
    /// Mis_RoleExtend模型
    /// </summary>
    public class MisRoleExtend: BaseMapper<MisRoleExtend>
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
        public override string TableName { get { return "mis_RoleExtend"; } }

        /// <summary>
        /// 获取全部字段构造的SQL脚本
        /// </summary>
        public override string AllFields { get { return "ID,RoleID,RoleKey,RoleValue,Oper,DatCreate,MenuID,MenuParent,Type,`Add`,Del,`Update`,Query,Menu,View"; } }
        #endregion
        #region 字段映射
        /// <summary>
        /// Backing store for RoleID; because it is an int, an object built without setting it
        /// reports 0 rather than an absent key.
        /// </summary>
        int _roleID;
        /// <summary>
        /// 设置或获取主键
        /// </summary>
        public int RoleID {
            get { return _roleID; }
            set { _roleID = value; }
        }
        /// <summary>
        /// RoleKey and RoleValue form the pair, and the setters accept null or empty strings, so
        /// any check such as matching RoleKey_SiteInfo has to be done by the caller.
        /// </summary>
        string _roleKey;
        /// <summary>
        /// 设置或获取Key
        /// </summary>
        public string RoleKey {
            get { return _roleKey; }
            set { _roleKey = value; }
        }
        string _roleValue;
        /// <summary>
        /// 设置或获取Value
        /// </summary>
        public string RoleValue {
            get { return _roleValue; }
            set { _roleValue = value; }
        }
        string _oper;
        /// <summary>
        /// 设置或获取操作人
        /// </summary>
        public string Oper {
            get { return _oper; }
            set { _oper = value; }
        }
        /// <summary>
        /// Unset, this is the time the record object was made.
        /// </summary>
        DateTime _datCreate = DateTime.Now;
        /// <summary>
        /// 设置或获取创建时间
        /// </summary>
        public DateTime DatCreate {
            get { return _datCreate; }
            set { _datCreate = value; }
        }
        /// <summary>
        /// 自增ID
        /// </summary>
        public long ID { get; set; }
        /// <summary>
        /// 权限(MisRights)ID
        /// </summary>
        public long MenuID { get; set; }
        /// <summary>
        /// 权限的父ID
        /// </summary>
        public int MenuParent { get; set; }
        /// <summary>
        /// 类型(MisMenuType)
        /// </summary>
        public int Type { get; set; }
        /// <summary>
        /// 新增、删除、修改、查询、菜单、查看权限
        /// </summary>
        public bool Add { get; set; }
        public bool Del { get; set; }
        public bool Update { get; set; }
        public bool Query { get; set; }
        public bool Menu { get; set; }
        public bool View { get; set; }
        /// <summary>
        /// 权限名称(显示用,不存库)
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 权限排序(显示用,不存库)
        /// </summary>
        public int DisOrder { get; set; }
        /// <summary>
        /// 模型转换
        /// </summary>
        /// <param name="reader">数据读取器</param>
        protected override MisRoleExtend ConvertEntity( IDataReader reader ) {
            var model = new MisRoleExtend();
            model.RoleID = reader.ToValue<int>( "RoleID" );
            model.RoleKey = reader["RoleKey"].ToStringTrim();
            model.RoleValue = reader["RoleValue"].ToStringTrim();
            model.Oper = reader["Oper"].ToStringTrim();
            model.DatCreate = reader.ToValue<DateTime>( "DatCreate" );
            model.ID = reader.ToValue<long>( "ID" );
            model.MenuID = reader.ToValue<long>( "MenuID" );
            model.MenuParent = reader.ToValue<int>( "MenuParent" );
            model.Type = reader.ToValue<int>( "Type" );
            model.Add = reader.ToValue<bool>( "Add" );
            model.Del = reader.ToValue<bool>( "Del" );
            model.Update = reader.ToValue<bool>( "Update" );
            model.Query = reader.ToValue<bool>( "Query" );
            model.Menu = reader.ToValue<bool>( "Menu" );
            model.View = reader.ToValue<bool>( "View" );
            return model;
        }
        /// <summary>
        /// 模型转换
        /// </summary>
        /// <param name="model">数据模型</param>
        protected override List<DbFieldInfo> ConvertFields( MisRoleExtend model ) {
            var list = new List<DbFieldInfo>();
            list.Add( ",RoleID", model.RoleID );
            list.Add( ",RoleKey", model.RoleKey );
            list.Add( ",RoleValue", model.RoleValue );
            list.Add( ",Oper", model.Oper );
            list.Add( ",DatCreate", model.DatCreate );
            list.Add( ",MenuID", model.MenuID );
            list.Add( ",MenuParent", model.MenuParent );
            list.Add( ",Type", model.Type );
            list.Add( ",Add", model.Add );
            list.Add( ",Del", model.Del );
            list.Add( ",Update", model.Update );
            list.Add( ",Query", model.Query );
            list.Add( ",Menu", model.Menu );
            list.Add( ",View", model.View );
            return list;
        }
        #endregion
        #region 对象方法
        /// <summary>
        /// 站点信息
        /// </summary>
        public const string RoleKey_SiteInfo = "站点信息";
        /// <summary>
        /// 获取角色扩展项
        /// </summary>
        /// <param name="userID">用户ID</param>
        public List<MisRoleExtend> GetRoleExtends( int userID ) {
            // 用户所属各角色的扩展项
            SqlBuilder sb = new SqlBuilder();
            sb.Append( "SELECT " + AllFields + " FROM mis_RoleExtend" );
            sb.Append( " WHERE RoleID IN (SELECT RoleID FROM mis_UserRole WHERE UserID = @UserID)", new { UserID = userID } );
            return GetList( sb );
        }
        #endregion
    }
}
