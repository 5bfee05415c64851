/*
 * Maps the mis_UserRole link table, which pairs a user with a role inside a project, for
 * BaseMapper, reading and writing through InformationDbConfig.Config. GetDictionarys loads user
 * and role IDs, optionally limited to some users and to the current project, and groups them by
 * user. RelevanceRoleList replaces a user's role links inside a WriteContext transaction. It
 * deletes the existing rows, then adds one row per role that still exists, reusing this instance
 * as the row being added.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;

using Util.Database;
using Util.Mapping;

namespace Dradatec.Information.Modules
{
    /// <summary>
    /// 用户角色 - OM
    /// </summary>
    public class MisUserRole : BaseMapper<MisUserRole>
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
            get { return "mis_UserRole"; } 
        }

        /// <summary>
        /// ID
        /// </summary>
        public long ID { get; set; }

        /// <summary>
        /// 项目ID
        /// </summary>
        public int ProjectID { get; set; }

        /// <summary>
        /// 用户ID
        /// </summary>
        public int UserID { get; set; }

        /// <summary>
        /// 角色ID
        /// </summary>
        public int RoleID { get; set; }

        /// <summary>
        /// When referenced any table, indicates all fields that must be included.
        /// <para>引用任意表时，需包含的所有字段，用于左联表时查询。</para>
        /// </summary>
        public override string AllFields
        {
            get { return "mis_UserRole.*"; }
        }

        /// <summary>
        /// 转换为实体
        /// </summary>
        /// <param name="reader">数据读取器</param>
        protected override MisUserRole ConvertEntity( IDataReader reader )
        {
            MisUserRole entity = new MisUserRole();
            // ID is read as long, unlike the int IDs of the other mapped tables; absent columns
            // leave the default 0.
            entity.ID = reader.GetOrdinal( "ID" ) == -1 ? default(long) : reader.GetValue<long>( "ID" );
            entity.ProjectID = reader.GetOrdinal( "ProjectID" ) == -1 ? default(int) : reader.GetValue<int>( "ProjectID" );
            entity.UserID = reader.GetOrdinal( "UserID" ) == -1 ? default(int) : reader.GetValue<int>( "UserID" );
            entity.RoleID = reader.GetOrdinal( "RoleID" ) == -1 ? default(int) : reader.GetValue<int>( "RoleID" );
            return entity;
        }

        /// <summary>
        /// 转换为字典列表
        /// </summary>
        /// <param name="model">实体</param>
        protected override List<DbFieldInfo> ConvertFields( MisUserRole model )
        {
            DbFieldBuilder builder = new DbFieldBuilder();
            // ID is not added, so only the project, user and role columns are written.
            builder.Add( "ProjectID", model.ProjectID );
            builder.Add( "UserID", model.UserID );
            builder.Add( "RoleID", model.RoleID );
            return builder.Fields;
        }

        string _RoleName;
        /// <summary>
        /// 角色名称
        /// </summary>
        public string RoleName {
            get { return _RoleName; }
            set { _RoleName = value; }
        }

        /// <summary>
        /// 取得字典集
        /// </summary>
        /// <param name="userIdList">用户ID列表</param>
        public Dictionary<int,List<MisUserRole>> GetDictionarys(List<int> userIdList = null )
        {
            Dictionary<int,List<MisUserRole>> dictionary = new Dictionary<int,List<MisUserRole>>();
            SqlBuilder sb = new SqlBuilder();
            // Only UserID and RoleID are selected, so the other properties of the returned items
            // are not filled from this query.
            sb.Append( "SELECT " );
            sb.Append( "UserID," );
            sb.Append( "RoleID" );
            sb.Append( " FROM mis_UserRole" );
            // A non-null list adds the filter even when it is empty, so only a null list reads
            // every user.
            if( userIdList != null )
            {
                sb.Append( " WHERE UserID IN @userIdList",new { userIdList = userIdList } );
            }
            // The connector depends on whether the user filter was added. Users 1 and 2, with
            // IsMultiple true and project 7, give SELECT UserID,RoleID FROM mis_UserRole WHERE
            // UserID IN @userIdList AND ProjectID = @ProjectID. With no list only the project
            // filter remains, and with IsMultiple false every row for the listed users is read.
            if( Project.IsMultiple )
            {
                if( userIdList != null )
                    sb.Append( " AND " );
                else
                    sb.Append( " WHERE " );
                sb.Append( "ProjectID = @ProjectID",new { ProjectID = Project.CurrentProjectID } );
            }
            List<MisUserRole> list = GetList( sb );
            // Rows are grouped by UserID in the order returned. Users without rows get no key, so
            // callers need TryGetValue or ContainsKey rather than the indexer.
            foreach( var item in list )
            {
                List<MisUserRole> roles;
                if( dictionary.TryGetValue( item.UserID, out roles ) == false )
                {
                    roles = new List<MisUserRole>();
                    dictionary.Add( item.UserID, roles );
                }
                roles.Add( item );
            }
            return dictionary;
        }

        /// <summary>
        /// 关联指定角色数据，若已经做了相应的改动，则返回true
        /// </summary>
        /// <param name="userID">用户ID</param>
        /// <param name="idRoleList">角色ID集合</param>
        /// <returns></returns>
        public bool RelevanceRoleList( int userID,List<int> idRoleList )
        {
            bool isChanged = false;
            //删除与新增在同一事务中提交
            WriteContext.Begin();
            SqlBuilder deletebuilder = GetDeleteBuilder();
            // The user filter is joined with AND to the condition the delete builder already
            // carries. The delete runs before any add, so the user ends up with only the new set
            // of roles.
            deletebuilder.Append( " AND UserID = @UserID",new { UserID = userID } );
            Delete( deletebuilder );

            // This instance is reused as the row to insert: ProjectID and UserID are set once and
            // RoleID is overwritten for each role, so after the call it holds the last role ID.
            // idRoleList must not be null, since the loop reads it after the transaction has
            // begun.
            this.ProjectID = Project.CurrentProjectID;
            this.UserID = userID;
            foreach( var rid in idRoleList )
            {
                this.RoleID = rid;
                // Role IDs with no matching role are skipped. For user 4 with roles 1 and 9, where
                // role 9 does not exist, only the pair of user 4 and role 1 is added.
                var item = WriteContext.MisRole.GetModelByID( rid) ;
                if( item != null )
                {
                    //为了级联清空缓存的数据
                    WriteContext.MisUserRole.AddModel( this );
                    isChanged = true;
                }
            }
            // The result is also true when Commit returns a positive number, which lets a call
            // with an empty role list report a change when only the delete took effect.
            if( WriteContext.Commit() > 0 )
                isChanged = true;

            return isChanged;
        }
    }
}
