/*
 * Maps MIS_USER_ROLE rows, each linking a user to a role within a system, and keeps a user's links
 * in step with a chosen list. GetDictionarys groups the links by user, for one user or many.
 * RelevanceRoleList compares a user's current links with a new role list, deletes the extra links
 * and inserts the missing ones. When inserting, it reads the role through MisRoleDataAccess so
 * that the link carries the role's own system id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

using Util.Database;
using Util.EntityMapping;
using Util.Environment;

using Dradatec.Information.Entitys;

namespace Dradatec.Information.DataAccess
{
	/// <summary>
    /// 系统用户角色关系数据访问
    /// （必须继承BaseMapper类，否则无法解析该类）
	/// </summary>
    /// <remarks>
    /// 公共类代码生成工具自动生成
    /// 摘要：实现各自功能代码
    /// </remarks>
    public class MisUserRoleDataAccess : BaseMapper<MisUserRoleEntity>
    {
        #region 获取用户对应的角色列表集合
        /// <summary>
        /// 获取用户对应的角色列表集合
        /// </summary>
        /// <param name="userIdList">用户主键列表，为空返回所有数据</param>
        /// <returns>用户角色关系向量集合</returns>
        public Dictionary<int, List<MisUserRoleEntity>> GetDictionarys( List<int> userIdList = null )
        {
            string filter;
            // A null or empty list means all users; both forms of the query leave out USER_ID -99.
            if ( userIdList == null || userIdList.Count == 0 )
                filter = string.Format( @"select {0} from {1}  where USER_ID <> -99", AllFields, TableName );
            else
            {
                // The id list is written into the SQL text as an integer IN list rather than bound
                // as parameters.
                string whereIn = Util.Helpers.Conv.ToSqlInValues( userIdList, Util.Helpers.DbType.Int );
                filter = string.Format( @"select {0} from {1}  where USER_ID <> -99 and USER_ID in ({2}) ", AllFields, TableName, whereIn );
            }
            var list = Find( filter );
            Dictionary<int, List<MisUserRoleEntity>> dic = new Dictionary<int, List<MisUserRoleEntity>>();
            foreach ( var item in list )
            {
                // Checks whether the user already has a bucket: the user's first row creates the
                // list and later rows append to it. For example, rows (5,1,10), (5,1,11) and
                // (6,2,20), read as user, system and role, give {5: [10, 11], 6: [20]}.
                if ( dic.Where( a=>a.Key == item.UserId ).Any() )
                {
                    // The copies hold only RoleId and ProjectId, because the user id is kept in
                    // the dictionary key.
                    dic[item.UserId].Add( new MisUserRoleEntity { RoleId = item.RoleId, ProjectId = item.ProjectId } );
                }
                else
                {
                    dic[item.UserId] = new List<MisUserRoleEntity>() { new MisUserRoleEntity { RoleId = item.RoleId, ProjectId = item.ProjectId } };
                }
            }
            return dic;
        }
        #endregion

        #region 和用户关联角色
        /// <summary>
        /// 和用户关联角色
        /// </summary>
        /// <param name="userID">用户ID</param>
        /// <param name="idRoleList">角色ID列表</param>
        public bool RelevanceRoleList( int userID, List<int> idRoleList )
        {
            // A snapshot of the current links, taken before any change and used by both passes
            // below.
            var list = Find( w => w.UserId == userID );
            foreach ( var item in list )
            {
                // Pass one removes links whose role is not in the new list; for example, current
                // roles {1, 2} with the new list {2, 3} delete role 1.
                if ( !idRoleList.Contains( item.RoleId ) )
                {
                    Delete( w => w.UserId == userID && w.RoleId == item.RoleId );
                }
            }
            idRoleList.ForEach( RoleId =>
            {
                // Pass two inserts the roles that are not in the snapshot; with the example above,
                // only role 3 is added.
                if ( list.Where( m => m.RoleId == RoleId ).Count() == 0 )
                {
                    var entity = new MisRoleDataAccess().Find( p => p.Id == RoleId ).FirstOrDefault();
                    // A role id with no MIS_ROLE row is skipped; this return only leaves the
                    // current lambda call.
                    if ( entity == null ) return;
                    // The link takes its system id from the role itself, not from the caller.
                    var userRole = new MisUserRoleEntity
                    {
                        UserId = userID,
                        RoleId = RoleId,
                        ProjectId = entity.ProjectId
                    };
                    Insert( userRole );
                }
            } );
            // Returns true whenever no call throws.
            return true;
        }
        #endregion

        #region 属性重写
        /// <summary>
        /// 读库配置
        /// </summary>
        protected override DbConfig DbReadConfig
        {
            // Reads and writes use the same connection configuration.
            get { return Dradatec.Common.Global.LinkInformation; }
        }
        /// <summary>
        /// 写库配置
        /// </summary>
        protected override DbConfig DbWriteConfig
        {
            get { return Dradatec.Common.Global.LinkInformation; }
        }
        /// <summary>
        /// 数据库表名
        /// </summary>
        public override string TableName
        {
            get { return "MIS_USER_ROLE"; }
        }
        /// <summary>
        /// 所有字段
        /// </summary>
        public override string AllFields
        {
            get
            {
                // There is no ID column; a link is made up of user, system and role alone.
                return @"USER_ID, SYS_ID, ROLE_ID";
            }
        }
        /// <summary>
        /// 转换为实体
        /// </summary>
        /// <param name="reader">数据读取器</param>
        /// <returns>数据实体</returns>
        protected override MisUserRoleEntity ConvertEntity( IDataReader reader )
        {
            MisUserRoleEntity entity = new MisUserRoleEntity()
            {
                UserId = GetValue<System.Int32>( reader, "USER_ID" ),
                ProjectId = GetValue<int>( reader, "SYS_ID" ),
                RoleId = GetValue<System.Int32>( reader, "ROLE_ID" )
            };
            return entity;
        }
        /// <summary>
        /// 转换为字段列表
        /// </summary>
        /// <param name="model">数据实体</param>
        /// <returns>字段列表</returns>
        protected override List<DbFieldInfo> ConvertFields( MisUserRoleEntity model )
        {
            // Writes the same three columns as AllFields, built with Add calls instead of an
            // initializer.
            List<DbFieldInfo> list = new List<DbFieldInfo>();
            list.Add( new DbFieldInfo( "USER_ID", model.UserId ) );
            list.Add( new DbFieldInfo( "SYS_ID", model.ProjectId ) );
            list.Add( new DbFieldInfo( "ROLE_ID", model.RoleId ) );
            return list;
        }
        #endregion

        #region 设置实体
        /// <summary>
        /// 设置数据实体
        /// </summary>
        /// <param name="entity">数据实体</param>
        /// <returns>当前数据访问对象</returns>
        public new MisUserRoleDataAccess SetEntity( MisUserRoleEntity entity )
        {
            // Hides the base method to return this type, so calls can be chained.
            base.SetEntity( entity );
            return this;
        }
        #endregion
    }
}
