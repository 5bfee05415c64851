/*
 * Represents one signed-in session row, identified by a GUID string and also carrying the numeric
 * user ID. It also holds the selected top-level menu URL, the login IP, the login and last-visit
 * times, and a flag for whether rights may be modified. Like the other models, it overrides the
 * configuration, table name, field list and conversion members of BaseMapper<MisUserOnline>. Each
 * column is exposed as a plain get/set property. The two delete methods act on groups of these
 * rows: one takes a user ID plus a visit time, and the other takes a comma-separated string of
 * GUIDs.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Util.Database;
using Util.Mapping;

namespace Dradatec.Information.Modules
{
    /// <summary>
    /// Mis_UserOnline模型
    /// </summary>
    public class MisUserOnline: BaseMapper<MisUserOnline>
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
        public override string TableName { get { return "mis_UserOnline"; } }

        /// <summary>
        /// 获取全部字段构造的SQL脚本
        /// </summary>
        public override string AllFields { get { return "ID,UserGuid,UserID,MenuUrl,LoginIp,DatLogin,DatLastTime,IsModifyRights,BrowserInfo,OSInfo"; } }
        #endregion
        #region 字段映射
        /// <summary>
        /// Held as a string rather than System.Guid, so the setter does no format check; by its
        /// parameter description DeleteByUserGuid takes these values joined with commas, so a value
        /// containing a comma would be split apart there.
        /// </summary>
        /// <summary>
        /// 自增ID
        /// </summary>
        public int ID { get; set; }
        string _userGuid;
        /// <summary>
        /// 设置或获取用户Guid
        /// </summary>
        public string UserGuid {
            get { return _userGuid; }
            set { _userGuid = value; }
        }
        int _userID;
        /// <summary>
        /// 设置或获取用户ID
        /// </summary>
        public int UserID {
            get { return _userID; }
            set { _userID = value; }
        }
        string _menuUrl;
        /// <summary>
        /// 设置或获取选中的一级菜单URL
        /// </summary>
        public string MenuUrl {
            get { return _menuUrl; }
            set { _menuUrl = value; }
        }
        string _loginIp;
        /// <summary>
        /// 设置或获取登录IP
        /// </summary>
        public string LoginIp {
            get { return _loginIp; }
            set { _loginIp = value; }
        }
        /// <summary>
        /// DatLogin and DatLastTime are set independently and nothing keeps DatLastTime at or after
        /// DatLogin, so whatever records a new visit must update DatLastTime itself.
        /// </summary>
        DateTime _datLogin;
        /// <summary>
        /// 设置或获取登录时间
        /// </summary>
        public DateTime DatLogin {
            get { return _datLogin; }
            set { _datLogin = value; }
        }
        /// <summary>
        /// Unset, both times stay at DateTime.MinValue, which would look like the oldest possible
        /// visit to any comparison against a visit time such as the one DeleteTimeOutUser receives.
        /// </summary>
        DateTime _datLastTime;
        /// <summary>
        /// 设置或获取最后访问时间
        /// </summary>
        public DateTime DatLastTime {
            get { return _datLastTime; }
            set { _datLastTime = value; }
        }
        /// <summary>
        /// Defaults to false, so a session built without assigning this reads as not allowed to
        /// modify rights.
        /// </summary>
        bool _isModifyRights;
        /// <summary>
        /// 设置或获取是否可修改权限
        /// </summary>
        public bool IsModifyRights {
            get { return _isModifyRights; }
            set { _isModifyRights = value; }
        }
        /// <summary>
        /// 设置或获取浏览器
        /// </summary>
        public string BrowserInfo { get; set; }
        /// <summary>
        /// 设置或获取操作系统
        /// </summary>
        public string OSInfo { get; set; }
        /// <summary>
        /// 模型转换
        /// </summary>
        /// <param name="reader">数据读取器</param>
        protected override MisUserOnline ConvertEntity( IDataReader reader ) {
            var model = new MisUserOnline();
            model.ID = reader.ToValue<int>( "ID" );
            model.UserGuid = reader["UserGuid"].ToStringTrim();
            model.UserID = reader.ToValue<int>( "UserID" );
            model.MenuUrl = reader["MenuUrl"].ToStringTrim();
            model.LoginIp = reader["LoginIp"].ToStringTrim();
            model.DatLogin = reader.ToValue<DateTime>( "DatLogin" );
            model.DatLastTime = reader.ToValue<DateTime>( "DatLastTime" );
            model.IsModifyRights = reader.ToValue<bool>( "IsModifyRights" );
            model.BrowserInfo = reader["BrowserInfo"].ToStringTrim();
            model.OSInfo = reader["OSInfo"].ToStringTrim();
            return model;
        }
        /// <summary>
        /// 模型转换
        /// </summary>
        /// <param name="model">数据模型</param>
        protected override List<DbFieldInfo> ConvertFields( MisUserOnline model ) {
            var list = new List<DbFieldInfo>();
            list.Add( ",UserGuid", model.UserGuid );
            list.Add( ",UserID", model.UserID );
            list.Add( ",MenuUrl", model.MenuUrl );
            list.Add( ",LoginIp", model.LoginIp );
            list.Add( ",DatLogin", model.DatLogin );
            list.Add( ",DatLastTime", model.DatLastTime );
            list.Add( ",IsModifyRights", model.IsModifyRights );
            list.Add( ",BrowserInfo", model.BrowserInfo );
            list.Add( ",OSInfo", model.OSInfo );
            return list;
        }
        #endregion
        #region 对象方法
        /// <summary>
        /// 删除指定用户ID超时的访问
        /// </summary>
        /// <param name="userID">用户ID</param>
        /// <param name="datVisit">访问时间</param>
        public bool DeleteTimeOutUser( int userID, DateTime datVisit ) {
            // 该用户最后访问早于 datVisit 的记录
            SqlBuilder deletebuilder = GetDeleteBuilder();
            deletebuilder.Append( "WHERE UserID = @UserID AND DatLastTime < @DatVisit", new { UserID = userID, DatVisit = datVisit } );
            return Delete( deletebuilder ) > 0;
        }
        /// <summary>
        /// 根据GUID删除访问记录
        /// </summary>
        /// <param name="guidList">GUID列表，以","分割</param>
        public bool DeleteByUserGuid( string guidList ) {
            var guids = new List<string>();
            foreach ( var guid in ( guidList ?? "" ).Split( ',' ) )
                if ( guid.Trim().Length > 0 )
                    guids.Add( guid.Trim() );
            if ( guids.Count == 0 )
                return false;
            SqlBuilder deletebuilder = GetDeleteBuilder();
            deletebuilder.Append( "WHERE UserGuid IN @guids", new { guids = guids } );
            return Delete( deletebuilder ) > 0;
        }
        #endregion
    }
}
