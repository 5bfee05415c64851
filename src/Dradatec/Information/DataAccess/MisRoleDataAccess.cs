/*
 * Maps MIS_ROLE rows to MisRoleEntity and manages which MIS_RIGHTS rows belong to a role. It does
 * this by rewriting their ROLE_ID with SQL sent through Db.Execute. A rights row is detached from
 * a role by setting ROLE_ID to -1 rather than being deleted, both when a role's rights are
 * reassigned and when roles are deleted. The standard overrides give the base mapper the table,
 * the columns and the conversions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

using Util.Database;
using Util.EntityMapping;
using Util.Environment;
using Util.Helpers;

using Dradatec.Information.Entitys;

namespace Dradatec.Information.DataAccess
{
    /// <summary>
    /// 系统角色数据访问
    /// </summary>
    /// <remarks>
    /// 公共类代码生成工具自动生成
    /// 摘要：实现各自功能代码
    /// </remarks>
    public class MisRoleDataAccess : BaseMapper<MisRoleEntity>
    {
        #region 分配角色权限
        /// <summary>
        /// 分配角色权限
        /// </summary>
        public bool RelevanceRightsList(int id, List<Int64> idRightsList)
        {
            // Step one detaches every rights row the role now holds. Doing this first makes rights
            // that are missing from idRightsList drop off instead of staying with the role.
            string sql = "update MIS_RIGHTS a set a.ROLE_ID=-1 where a.ROLE_ID=?";
            Db.Execute( sql, id );

            // Step two assigns each listed RIGHTS_ID to the role with one statement per id, and
            // every row with that RIGHTS_ID moves whatever role it had. For example, role 4
            // holding rights 10 and 11 with the list [11, 12] ends up holding 11 and 12.
            string updateSql = "update MIS_RIGHTS a set a.ROLE_ID=? where a.RIGHTS_ID = ?";
            foreach ( var rightsID in idRightsList )
            {
                Db.Execute( updateSql, id, rightsID );
            }
            // Returns true whenever no statement throws; an empty list leaves the role with no
            // rights.
            return true;
        }
        #endregion

        #region 删除角色
        /// <summary>
        /// 删除角色
        /// </summary>
        /// <param name="idList">待删除角色ID列表</param>
        public bool DeleteAll( List<int> idList )
        {
            // Removes the role rows through the base mapper first; the result of Delete is not
            // checked.
            Delete( o => idList.Contains( o.Id ) );
            //删除角色下的权限
            string whereInValues = DbHelper.BuildInValues( "a.ROLE_ID", idList.ToArray() );
            // The rights of the deleted roles are detached by setting ROLE_ID to -1, the same
            // marker RelevanceRightsList uses, rather than deleted. The condition is built by
            // DbHelper.BuildInValues from idList.
            var sql = string.Format( "update MIS_RIGHTS a set a.ROLE_ID=-1 where {0}", whereInValues );
            Db.Execute( sql );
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
            get { return "MIS_ROLE"; }
        }
        /// <summary>
        /// 所有字段
        /// </summary>
        public override string AllFields
        {
            get
            {
                return @"ID, SYS_ID, TEXT, IS_ENABLED, C_CODE, C_ORDER_NO, C_ADMNUSER, C_ADMNDATE, 
                            C_MODIUSER, C_MODIDATE ";
            }
        }
        /// <summary>
        /// 转换为实体
        /// </summary>
        /// <param name="reader">数据读取器</param>
        /// <returns>数据实体</returns>
        protected override MisRoleEntity ConvertEntity(IDataReader reader)
        {
            // Has the same shape as the menu mapping, with IS_ENABLED read as an integer and
            // C_ORDER_NO as a decimal.
            MisRoleEntity entity = new MisRoleEntity
            {
                Id = GetValue<System.Int32>( reader, "ID" ),
                ProjectId = GetValue<System.Int32>( reader, "SYS_ID" ),
                Text = GetValue<System.String>( reader, "TEXT" ),
                IsEnabled = GetValue<System.Int32>( reader, "IS_ENABLED" ),
                Code = GetValue<System.String>( reader, "C_CODE" ),
                OrderNo = GetValue<System.Decimal>( reader, "C_ORDER_NO" ),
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
        protected override List<DbFieldInfo> ConvertFields(MisRoleEntity model)
        {
            // Pairs each column with the entity value the base mapper writes; the names must match
            // AllFields.
            List<DbFieldInfo> list = new List<DbFieldInfo>()
            {
                new DbFieldInfo("ID", model.Id ),
                new DbFieldInfo("SYS_ID", model.ProjectId ),
                new DbFieldInfo("TEXT", model.Text ),
                new DbFieldInfo("IS_ENABLED", model.IsEnabled ),
                new DbFieldInfo("C_CODE", model.Code ),
                new DbFieldInfo("C_ORDER_NO", model.OrderNo ),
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
        public new MisRoleDataAccess SetEntity( MisRoleEntity entity )
        {
            // Hides the base method to return this type, so calls can be chained.
            base.SetEntity( entity );
            return this;
        }
        #endregion
    }
}
