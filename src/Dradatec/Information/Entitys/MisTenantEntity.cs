/*
 * Maps tenants onto mis_Tenant on the Information connection, reading every column by name and
 * writing all of them except ID.
 */
using System.Collections.Generic;
using System.Data;
using Util.Database;

namespace Dradatec.Information.Entitys
{
    /// <summary>
    /// 租户:所在的项目与项目环境
    /// </summary>
    public class MisTenantEntity : InformationMapper<MisTenantEntity>
    {
        public override string TableName { get { return "mis_Tenant"; } }

        public int ID { get; set; }

        public string Name { get; set; }

        public int ProjectID { get; set; }

        /// <summary>
        /// 项目环境ID
        /// </summary>
        public long ExampleID { get; set; }

        public bool IsEnabled { get; set; }

        public string Remark { get; set; }

        public override string AllFields { get { return "ID,Name,ProjectID,ExampleID,IsEnabled,Remark"; } }

        protected override MisTenantEntity ConvertEntity( IDataReader reader )
        {
            // ExampleID is read as long, the same width as the environment ID columns in the
            // organization and data-rights mappings.
            return new MisTenantEntity { ID = reader.GetValue<int>( "ID" ), Name = reader.GetValue<string>( "Name" ), ProjectID = reader.GetValue<int>( "ProjectID" ), ExampleID = reader.GetValue<long>( "ExampleID" ), IsEnabled = reader.GetValue<bool>( "IsEnabled" ), Remark = reader.GetValue<string>( "Remark" ) };
        }

        protected override List<DbFieldInfo> ConvertFields( MisTenantEntity model )
        {
            // IsEnabled is written as a bool value directly, with no int cast, and ID is left out.
            // Nothing here checks that the project or environment exists.
            return new DbFieldBuilder().Add( "Name", model.Name ).Add( "ProjectID", model.ProjectID ).Add( "ExampleID", model.ExampleID ).Add( "IsEnabled", model.IsEnabled ).Add( "Remark", model.Remark ).Fields;
        }
    }
}
