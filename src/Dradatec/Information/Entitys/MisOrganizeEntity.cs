/*
 * Maps organizations, and the links between users and organizations, onto their mis_* tables
 * through the Information connection. For each type, AllFields lists the columns that are read.
 * ConvertEntity builds an entity from one reader row by those column names. ConvertFields lists
 * the columns to write, and in both types it leaves out ID.
 */
using System.Collections.Generic;
using System.Data;
using Util.Database;

namespace Dradatec.Information.Entitys
{
    /// <summary>
    /// 组织机构(树:ParentId 为上级,0 为根;按租户 Combination 与环境 ExampleId 分组)
    /// </summary>
    public class MisOrganizeEntity : InformationMapper<MisOrganizeEntity>
    {
        public override string TableName { get { return "mis_Organize"; } }

        public int ID { get; set; }

        /// <summary>
        /// 上级机构ID
        /// </summary>
        public int ParentId { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// 租户ID
        /// </summary>
        public int Combination { get; set; }

        /// <summary>
        /// 项目环境ID
        /// </summary>
        public long ExampleId { get; set; }

        public int Sort { get; set; }

        public override string AllFields { get { return "ID,ParentId,Name,Combination,ExampleId,Sort"; } }

        protected override MisOrganizeEntity ConvertEntity( IDataReader reader )
        {
            // Columns are read by name, so these names must match AllFields and the table.
            // ExampleId is read as long, while the other numeric columns are read as int.
            return new MisOrganizeEntity { ID = reader.GetValue<int>( "ID" ), ParentId = reader.GetValue<int>( "ParentId" ), Name = reader.GetValue<string>( "Name" ), Combination = reader.GetValue<int>( "Combination" ), ExampleId = reader.GetValue<long>( "ExampleId" ), Sort = reader.GetValue<int>( "Sort" ) };
        }

        protected override List<DbFieldInfo> ConvertFields( MisOrganizeEntity model )
        {
            // ID is left out of the written columns, unlike AllFields. ParentId, Combination and
            // ExampleId are written as given, with no check that the parent or tenant exists.
            return new DbFieldBuilder().Add( "ParentId", model.ParentId ).Add( "Name", model.Name ).Add( "Combination", model.Combination ).Add( "ExampleId", model.ExampleId ).Add( "Sort", model.Sort ).Fields;
        }
    }

    /// <summary>
    /// 用户的组织机构
    /// </summary>
    public class MisUserOrganizeEntity : InformationMapper<MisUserOrganizeEntity>
    {
        public override string TableName { get { return "mis_UserOrganize"; } }

        public int ID { get; set; }

        public int UserID { get; set; }

        public int OrganizeID { get; set; }

        public override string AllFields { get { return "ID,UserID,OrganizeID"; } }

        protected override MisUserOrganizeEntity ConvertEntity( IDataReader reader )
        {
            return new MisUserOrganizeEntity { ID = reader.GetValue<int>( "ID" ), UserID = reader.GetValue<int>( "UserID" ), OrganizeID = reader.GetValue<int>( "OrganizeID" ) };
        }

        protected override List<DbFieldInfo> ConvertFields( MisUserOrganizeEntity model )
        {
            // Only the two link columns are written. Nothing here stops the same UserID and
            // OrganizeID pair from being written more than once.
            return new DbFieldBuilder().Add( "UserID", model.UserID ).Add( "OrganizeID", model.OrganizeID ).Fields;
        }
    }
}
