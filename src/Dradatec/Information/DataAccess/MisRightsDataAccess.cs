/*
 * Reads and writes MIS_RIGHTS rows, which attach a RIGHTS_ID to a role within a system, and
 * assembles the effective rights of a user. For a super manager, GetRightsByUserID filters the
 * rows of role -99 by RIGHTS_ID pattern. Otherwise it gathers rights from the user's assigned
 * roles, custom roles and per-user extensions through other data access classes, and then removes
 * duplicates. The remaining members cover lookup and deletion by role or rights id, plus the
 * standard overrides for the base mapper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

using Util.Database;
using Util.EntityMapping;
using Util.Environment;
using Util.Exceptions;

using Dradatec.Information.Entitys;

namespace Dradatec.Information.DataAccess
{
    /// <summary>
    /// 系统权限数据访问
    /// （必须继承BaseMapper类，否则无法解析该类）
    /// </summary>
    /// <remarks>
    /// 公共类代码生成工具自动生成
    /// 摘要：实现各自功能代码
    /// </remarks>
    public partial class MisRightsDataAccess : BaseMapper<MisRightsEntity>
    {
        #region 获取用户权限列表
        /// <summary>
        /// 获取用户权限列表
        /// 此列表包括在职角色、离职角色、个人角色的所有权限
        /// </summary>
        /// <param name="userID">用户ID</param>
        /// <param name="projectID">系统ID</param>
        /// <returns>用户权限集合</returns>
        public List<MisRightsEntity> GetRightsByUserID( int userID, int projectID, bool isSuperManager = false )
        {
            // Keeps rows of role -99 in this system but drops ids whose last six digits are 999999
            // or whose last two digits are 99. For example, 12999999 and 12000199 are excluded,
            // while 12000005 is kept.
            if ( isSuperManager )
                return Find( o => o.RoleId == -99 && o.ProjectId == projectID && o.RightsInfoId%1000000!=999999 && o.RightsInfoId % 100 != 99 );
            else
            {
                //个人权限包含角色权限
                var alist = new MisRoleDataAccess()
                    .Find( @"select a.* from MIS_ROLE a
                            join MIS_USER_ROLE b on a.id=b.role_id
                            where b.user_id=?", userID );
                // The ids of the custom roles from MIS_USER_ROLE_CUSTOM are added to the same role
                // id list below.
                var rlist = new MisRoleExtendDataAccess().FindRoleExtendsByUserID( userID );
                // Rights granted to the user directly; they are appended after all role rights.
                var elist = new MisRightsExtendDataAccess().FindRightsByUserID( userID );

                List<MisRightsEntity> rightsList = new List<MisRightsEntity>();
                List<int> roleIdList = alist.Select( p => p.Id ).ToList();
                roleIdList.AddRange( rlist.Select( p => p.Id ) );
                // Makes one lookup per role id and skips a null result; projectID is passed only
                // to these per-role lookups.
                foreach ( var roleid in roleIdList )
                {
                    var rights = FindByIdRole( roleid, projectID );
                    if ( rights != null ) rightsList.AddRange( rights );
                }
                rightsList.AddRange( elist );
                // Duplicates are judged by RightsInfoId alone, and Distinct keeps the first one it
                // meets. A right found both in a role and in the user's extensions is therefore
                // kept in its role form.
                return rightsList.Distinct( new CompareHander<MisRightsEntity>( ( x, y ) => x.RightsInfoId == y.RightsInfoId ) ).ToList();
            }
        }
        #endregion

        #region 获取角色权限
        /// <summary>
        /// 获取角色权限
        /// </summary>
        /// <param name="roleID">角色ID</param>
        /// <param name="projectID">系统ID</param>
        /// <returns>角色权限集合</returns>
        public List<MisRightsEntity> GetRightsByRoleID( int roleID, int projectID )
        {
            // Returns the rows of this role in this system.
            return Find( o => o.RoleId == roleID && o.ProjectId == projectID);
        }
        #endregion

        #region 删除权限
        /// <summary>
        /// 删除权限
        /// </summary>
        public bool DeleteAll( long id )
        {
            // Checks that at least one row carries this RIGHTS_ID, and throws a SoftException with
            // the no-data message otherwise.
            var rights = Find( p => p.RightsInfoId == id ).FirstOrDefault();
            if ( rights == null ) throw new SoftException( Resources.Message.NoData );
            // Deletes every row with that RIGHTS_ID whatever its role, not just the row found
            // above.
            return Delete( o => o.RightsInfoId == rights.RightsInfoId );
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
            get { return "MIS_RIGHTS"; }
        }
        /// <summary>
        /// 所有字段
        /// </summary>
        public override string AllFields
        {
            get
            {
                return @"ID, SYS_ID, ROLE_ID, MENU_ID, RIGHTS_ID, TEXT, URL, ORDER_NO, SMALL_ICON, 
                            IS_DENIED, C_ADMNUSER, C_ADMNDATE, C_MODIUSER, C_MODIDATE ";
            }
        }
        /// <summary>
        /// 转换为实体
        /// </summary>
        /// <param name="reader">数据读取器</param>
        /// <returns>数据实体</returns>
        protected override MisRightsEntity ConvertEntity(IDataReader reader)
        {
            // Only SYS_ID, ROLE_ID, RIGHTS_ID, IS_DENIED and the four audit columns are mapped;
            // the other columns in AllFields are not read into the entity.
            MisRightsEntity entity = new MisRightsEntity
            {
                ProjectId = GetValue<System.Int32>( reader, "SYS_ID" ),
                RoleId = GetValue<System.Int32>( reader, "ROLE_ID" ),
                RightsInfoId = GetValue<System.Int64>( reader, "RIGHTS_ID" ),
                IsDenied = GetValue<System.Int32>( reader, "IS_DENIED" ),
                AdmnUser = GetValue<System.Int32>( reader, "C_ADMNUSER" ),
                AdmnDate = GetValue<System.DateTime>( reader, "C_ADMNDATE" ),
                ModiUser = GetValue<System.Int32>( reader, "C_MODIUSER" ),
                ModiDate = GetValue<System.DateTime>( reader, "C_MODIDATE" )
            };
            return entity;
        }
        /// <summary>
        /// 转换为字段列表
        /// </summary>
        /// <param name="model">数据实体</param>
        /// <returns>字段列表</returns>
        protected override List<DbFieldInfo> ConvertFields(MisRightsEntity model)
        {
            // Writes the same eight columns that ConvertEntity reads.
            List<DbFieldInfo> list = new List<DbFieldInfo>()
            {
                new DbFieldInfo("SYS_ID", model.ProjectId ),
                new DbFieldInfo("ROLE_ID", model.RoleId ),
                new DbFieldInfo("RIGHTS_ID", model.RightsInfoId ),
                new DbFieldInfo("IS_DENIED", model.IsDenied ),
                new DbFieldInfo("C_ADMNUSER", model.AdmnUser ),
                new DbFieldInfo("C_ADMNDATE", model.AdmnDate ),
                new DbFieldInfo("C_MODIUSER", model.ModiUser ),
                new DbFieldInfo("C_MODIDATE", model.ModiDate )
            };
            return list;
        }
        #endregion

        #region 设置实体
        /// <summary>
        /// 设置数据实体
        /// </summary>
        /// <param name="entity">数据实体</param>
        /// <returns>当前数据访问对象</returns>
        public new MisRightsDataAccess SetEntity( MisRightsEntity entity )
        {
            // Hides the base method to return this type, which lets callers chain SetEntity with
            // lookups such as FindByIdRights.
            base.SetEntity( entity );
            return this;
        }
        #endregion
    }
}
