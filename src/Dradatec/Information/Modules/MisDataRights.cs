/*
 * Maps role data-rights rows onto mis_DataRights. Each row ties one role to a tenant, a project
 * and a project environment. The fully qualified InformationMapper base puts both reads and writes
 * on the Information connection.
 */
using System.Collections.Generic;
using System.Data;
using Util.Database;
using Util.Mapping;

namespace Dradatec.Information.Modules
{
    /// <summary>
    /// 角色的数据权限:租户、项目、环境
    /// </summary>
    public class MisDataRights : Dradatec.Information.Entitys.InformationMapper<MisDataRights>
    {
        public override string TableName { get { return "mis_DataRights"; } }

        public long ID { get; set; }

        /// <summary>
        /// 角色ID
        /// </summary>
        public int RoleID { get; set; }

        /// <summary>
        /// 租户ID
        /// </summary>
        public int TenantID { get; set; }

        /// <summary>
        /// 项目ID
        /// </summary>
        public int ProjectID { get; set; }

        /// <summary>
        /// 项目环境ID
        /// </summary>
        public long ExampleID { get; set; }

        public override string AllFields { get { return "ID,RoleID,TenantID,ProjectID,ExampleID"; } }

        protected override MisDataRights ConvertEntity( IDataReader reader )
        {
            // ID and ExampleID are read as long, and RoleID, TenantID and ProjectID as int.
            return new MisDataRights { ID = reader.GetValue<long>( "ID" ), RoleID = reader.GetValue<int>( "RoleID" ), TenantID = reader.GetValue<int>( "TenantID" ), ProjectID = reader.GetValue<int>( "ProjectID" ), ExampleID = reader.GetValue<long>( "ExampleID" ) };
        }

        protected override List<DbFieldInfo> ConvertFields( MisDataRights model )
        {
            // The written columns are added one by one, in AllFields order without ID. Nothing
            // here checks that the role, tenant or project exists, or rejects a repeated
            // combination.
            DbFieldBuilder builder = new DbFieldBuilder();
            builder.Add( "RoleID", model.RoleID );
            builder.Add( "TenantID", model.TenantID );
            builder.Add( "ProjectID", model.ProjectID );
            builder.Add( "ExampleID", model.ExampleID );
            return builder.Fields;
        }
    }
}
