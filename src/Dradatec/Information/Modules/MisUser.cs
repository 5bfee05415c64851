/*
 * Maps rows of the mis_User table to MisUser objects and back for BaseMapper, with reads and
 * writes both using InformationDbConfig.Config. ConvertEntity fills each mapped property from a
 * data reader, and ConvertFields lists the eleven non-ID columns for writes. GuidCode, LoginIp,
 * VerifyCode and OperName sit outside both, so this mapping never loads or stores them.
 * SaltPassword hashes a plain password with the configured salt. DeleteAll removes a set of users
 * and then their rows in the user-role table through WriteContext.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Util.Config;
using Util.Database;
using Util.Mapping;
using Util.Security;

namespace Dradatec.Information.Modules
{
    /// <summary>
    /// 用户 - OM
    /// </summary>
    public class MisUser : BaseMapper<MisUser>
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
            get { return "mis_User"; } 
        }

        /// <summary>
        /// ID
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// 密码
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// 昵称
        /// </summary>
        public string NickName { get; set; }

        /// <summary>
        /// 是否启动
        /// </summary>
        public bool IsEnabled { get; set; }

        /// <summary>
        /// 类型: 0(未知),1(超级管理员),2(管理员),3(普通用户)
        /// </summary>
        public byte UserType { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime DatCreate { get; set; }

        /// <summary>
        /// 代码生成控制字符
        /// </summary>
        public string UpdateFlag { get; set; }

        /// <summary>
        /// 邮箱(重置密码时核对)
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// 连续密码错误次数,达到上限即锁定登录
        /// </summary>
        public int PwdErrorCount { get; set; }

        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime? UpdateTime { get; set; }

        /// <summary>
        /// 安全级别
        /// </summary>
        public int SafeLevel { get; set; }

        /// <summary>
        /// When referenced any table, indicates all fields that must be included.
        /// <para>引用任意表时，需包含的所有字段，用于左联表时查询。</para>
        /// </summary>
        public override string AllFields
        {
            get { return "mis_User.*"; }
        }

        /// <summary>
        /// 转换为实体
        /// </summary>
        /// <param name="reader">数据读取器</param>
        protected override MisUser ConvertEntity( IDataReader reader )
        {
            MisUser entity = new MisUser();
            // A column whose ordinal is reported as -1 is skipped, and its property keeps the type
            // default (0, null, false or DateTime.MinValue), so partial selects still map.
            entity.ID = reader.GetOrdinal( "ID" ) == -1 ? default(int) : reader.GetValue<int>( "ID" );
            entity.UserName = reader.GetOrdinal( "UserName" ) == -1 ? default(string) : reader.GetValue<string>( "UserName" );
            entity.Password = reader.GetOrdinal( "Password" ) == -1 ? default(string) : reader.GetValue<string>( "Password" );
            entity.NickName = reader.GetOrdinal( "NickName" ) == -1 ? default(string) : reader.GetValue<string>( "NickName" );
            entity.IsEnabled = reader.GetOrdinal( "IsEnabled" ) == -1 ? default(bool) : reader.GetValue<bool>( "IsEnabled" );
            entity.UserType = reader.GetOrdinal( "UserType" ) == -1 ? default(byte) : reader.GetValue<byte>( "UserType" );
            entity.DatCreate = reader.GetOrdinal( "DatCreate" ) == -1 ? default(DateTime) : reader.GetValue<DateTime>( "DatCreate" );
            entity.UpdateFlag = reader.GetOrdinal( "UpdateFlag" ) == -1 ? default(string) : reader.GetValue<string>( "UpdateFlag" );
            entity.Email = reader.GetOrdinal( "Email" ) == -1 ? default(string) : reader.GetValue<string>( "Email" );
            entity.PwdErrorCount = reader.GetOrdinal( "PwdErrorCount" ) == -1 ? default(int) : reader.GetValue<int>( "PwdErrorCount" );
            entity.UpdateTime = reader.GetOrdinal( "UpdateTime" ) == -1 ? default(DateTime?) : reader.GetValue<DateTime?>( "UpdateTime" );
            // SafeLevel is read through ToValue without the ordinal guard, so the handling of an
            // absent column depends on ToValue and not on the -1 check used for the other columns.
            entity.SafeLevel = reader.ToValue<int>( "SafeLevel" );
            return entity;
        }

        /// <summary>
        /// 转换为字典列表
        /// </summary>
        /// <param name="model">实体</param>
        protected override List<DbFieldInfo> ConvertFields( MisUser model )
        {
            // ID is left out, so the eleven added columns are all that this list writes; adding a
            // column to the table needs a line here as well as in ConvertEntity.
            DbFieldBuilder builder = new DbFieldBuilder();
            builder.Add( "UserName", model.UserName );
            builder.Add( "Password", model.Password );
            builder.Add( "NickName", model.NickName );
            builder.Add( "IsEnabled", model.IsEnabled );
            builder.Add( "UserType", model.UserType );
            builder.Add( "DatCreate", model.DatCreate );
            builder.Add( "UpdateFlag", model.UpdateFlag );
            builder.Add( "Email", model.Email );
            builder.Add( "PwdErrorCount", model.PwdErrorCount );
            builder.Add( "UpdateTime", model.UpdateTime );
            builder.Add( "SafeLevel", model.SafeLevel );
            return builder.Fields;
        }

        string _GuidCode;
        /// <summary>
        /// 用户唯一编码
        /// </summary>
        public string GuidCode
        {
            get { return _GuidCode; }
            set { _GuidCode = value; }
        }

        string _LoginIp;
        /// <summary>
        /// 记住我的IP
        /// </summary>
        public string LoginIp
        {
            get { return _LoginIp; }
            set { _LoginIp = value; }
        }

        string _VerifyCode;
        /// <summary>
        /// 记住我的验证码
        /// </summary>
        public string VerifyCode
        {
            get { return _VerifyCode; }
            set { _VerifyCode = value; }
        }

        string _OperName;
        /// <summary>
        /// 操作人名称
        /// </summary>
        public string OperName
        {
            get { return _OperName; }
        }

        /// <summary>
        /// 得到加盐处理后的密码
        /// </summary>
        /// <param name="oPassword">原始密码</param>
        public string SaltPassword( string oPassword )
        {
            // The salt is read from the shared common config on every call, so a changed salt
            // yields a different hash for the same password.
            string Salt = CommonConfigManager.Current.WebConfig.Encrypt.PasswordSalt;
            // The salt is appended, not prepended, before hashing: for input abc and salt S the
            // hash is taken of abcS. The result depends on no instance state.
            oPassword = Md5Helper.Encrypt( oPassword + Salt );

            return oPassword;
        }

        /// <summary>
        /// 删除多个用户模型及对应的角色数据
        /// </summary>
        /// <param name="idList">ID集合</param>
        public bool DeleteAll( List<int> idList )
        {
            // A null or empty list returns false before any query runs.
            if( idList == null || idList.Count == 0 )
                return false;
            bool isChanged = false;

            // User rows are deleted first, then the role links for the same IDs. Each count is
            // checked on its own, so the result is true when either delete removed at least one
            // row. For example, IDs 3 and 5, where only user 3 exists and has two role links, give
            // counts 1 and 2 and return true.
            SqlBuilder deletebuilder = WriteContext.MisUser.GetDeleteBuilder();
            deletebuilder.Append( "WHERE ID IN @ids", new { ids = idList } );
            int count = WriteContext.MisUser.Delete( deletebuilder );
            if( count > 0 )
                isChanged = true;

            // The builder is replaced rather than reused, and the same ID list is matched against
            // UserID, so role links are removed even for IDs whose user row did not exist.
            deletebuilder = WriteContext.MisUserRole.GetDeleteBuilder();
            deletebuilder.Append( "WHERE UserID IN @ids", new { ids = idList } );
            count = WriteContext.MisUserRole.Delete( deletebuilder );
            if( count > 0 )
                isChanged = true;

            return isChanged;
        }
    }
}
