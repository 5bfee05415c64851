/*
 * Holds business classes over the module, relation, user-rights and user tables of the
 * data-management schema. Most searches load the whole table through the mapper and then filter in
 * memory with the caller's predicate. DmsRelationBll.Search also fills in each relation's foreign
 * module ID and field list before filtering, and GetByID reuses that search. WebOrganizationBLL
 * treats an organization network as the given organization alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Util.Database;
using Util.EntityMapping;
using Util.Mapping;
using Dradatec.Datasource.Common;
using Dradatec.Information.Modules;

namespace Dradatec.Datasource.Modules
{
    /// <summary>
    /// 模块业务
    /// </summary>
    public class DmsModuleBll
    {
        /// <summary>全部模块(按排序号)</summary>
        public List<ModuleItem> Search( Func<ModuleItem, bool> where )
        {
            // Modules are sorted by Sort and then ID before being wrapped and filtered, so Find's
            // FirstOrDefault returns the match with the lowest Sort, and the lowest ID among ties.
            return new DmsModule().Query( null ).SortAsc( "Sort" ).SortAsc( "ID" ).ToList().Select( m => new ModuleItem { Module = m } ).Where( where ).ToList();
        }

        /// <summary>
        /// Finds the first module whose named ModuleItem property equals the value when both are
        /// compared as strings.
        /// </summary>
        public ModuleItem Find( string column, object value )
        {
            // Both sides are compared as strings, so Find("ID", 7) matches the module whose ID is
            // 7. A name that is not a ModuleItem property leaves p null, which throws once the
            // first module is tested.
            var p = typeof( ModuleItem ).GetProperty( column );
            return Search( m => Convert.ToString( p.GetValue( m, null ) ) == Convert.ToString( value ) ).FirstOrDefault();
        }

        public ModuleItem Find( WhereSqlClauseBuilder where )
        {
            // The builder appends its WHERE clause, with its parameters, to a SELECT of every
            // module column; the result is the first row wrapped in a ModuleItem, or null.
            var m = new DmsModule().GetList( where.Select( "SELECT " + new DmsModule().AllFields + " FROM " + DbSchema.DmsModule ) ).FirstOrDefault();
            return m == null ? null : new ModuleItem { Module = m };
        }
    }

    /// <summary>
    /// 关系信息:主、从模块及关联字段
    /// </summary>
    public class RelationInfo
    {
        public int ID { get; set; }
        public string Title { get; set; }
        public int PrimaryModuleID { get; set; }
        public int ForeignModuleID { get; set; }
        public DateTime DatCreate { get; set; }
        public List<RelationField> AllFields { get; set; }
    }

    /// <summary>
    /// 关系业务
    /// </summary>
    public class DmsRelationBll
    {
        public List<DmsRelation> Search( Func<DmsRelation, bool> where )
        {
            var modules = new DmsModule().Query( null ).ToList();
            var list = new DmsRelation().Query( null ).ToList();
            foreach ( var r in list )
            {
                // The foreign module is found by matching the relation's table name against the
                // loaded modules; with no match ForeignModuleID is 0.
                var foreign = modules.Find( m => m.TabName == r.TabName );
                r.ForeignModuleID = foreign == null ? 0 : foreign.ID;
                r.LoadFieldModels();
                // RelationConditionList is copied into fields only after LoadFieldModels runs;
                // GetByID exposes this list as AllFields.
                r.fields = r.RelationConditionList;
            }
            // The predicate runs after this enrichment, so callers can filter on ForeignModuleID
            // or on the fields.
            return list.Where( where ).ToList();
        }

        public RelationInfo GetByID( int id )
        {
            var r = Search( m => m.ID == id ).FirstOrDefault();
            // An unknown id throws ArgumentException instead of returning null.
            if ( r == null ) throw new ArgumentException( "关系不存在" );
            return new RelationInfo { ID = r.ID, Title = r.Title, PrimaryModuleID = r.PrimaryModuleID, ForeignModuleID = r.ForeignModuleID, DatCreate = r.DatCreate, AllFields = r.fields };
        }

        public int Delete( int[] ids )
        {
            // Dapper expands the array bound to IN @ids into one parameter per element.
            return new DmsRelation().Delete( new SqlBuilder().Append( "WHERE ID IN @ids", new { ids } ) );
        }
    }

    /// <summary>
    /// 用户数据权限业务
    /// </summary>
    public class DmsUserRightsBLL
    {
        public DmsUserRights GetRightsByUserID( int userID, int moduleID )
        {
            return new DmsUserRights().FirstOrDefault( m => m.UserID == userID && m.ModuleID == moduleID );
        }

        public List<DmsUserRights> GetRightsByUserID( int userID )
        {
            return new DmsUserRights().FindAll( Where.Equal( "UserID", userID ) );
        }

        public List<DmsUserRights> Search( Func<DmsUserRights, bool> where )
        {
            return new DmsUserRights().Query( null ).ToList().Where( where ).ToList();
        }

        public int Delete( WhereSqlClauseBuilder where )
        {
            var pms = new Dapper.DynamicParameters();
            // ToSql writes the condition values into pms and returns the clause with its leading
            // WHERE; both are then passed on together in the SqlBuilder.
            return new DmsUserRights().Delete( new SqlBuilder().Append( where.ToSql( pms ), pms ) );
        }

        /// <summary>授予用户一个模块的数据权限(在 DbWriteScope 中时随提交一并写入)</summary>
        public void AuthorizeUser( int userID, DmsUserRights right )
        {
            // ID is reset to 0 and UserID is overwritten, so the given rights object is changed
            // and stored as a new row for the target user, whatever it held before.
            right.ID = 0;
            right.UserID = userID;
            right.AddModel( right );
        }
    }

    /// <summary>
    /// 用户(查找)
    /// </summary>
    public class MisUserItem
    {
        public int ID { get; set; }
        public string UserName { get; set; }
        /// <summary>用户级别(用户类型)</summary>
        public int Level { get; set; }
        /// <summary>
        /// Returns the item itself.
        /// </summary>
        public MisUserItem Model { get { return this; } }
    }

    /// <summary>
    /// 用户业务
    /// </summary>
    public class MisUserBll
    {
        /// <summary>用户名或昵称包含文本的用户</summary>
        public List<MisUserItem> Search( string text )
        {
            // Matches by ordinal, case-sensitive substring; null names count as empty. An empty
            // text matches every user, and a null text makes Contains throw.
            return new MisUser().Query( null ).ToList().Where( u => ( u.UserName ?? "" ).Contains( text ) || ( u.NickName ?? "" ).Contains( text ) )
                .Select( u => new MisUserItem { ID = u.ID, UserName = u.UserName, Level = u.UserType } ).ToList();
        }

        public MisUserItem GetByID( int id )
        {
            var u = new MisUser().GetModelByID( id );
            // Returns null for an unknown id; Level carries the user's UserType.
            return u == null ? null : new MisUserItem { ID = u.ID, UserName = u.UserName, Level = u.UserType };
        }
    }

    /// <summary>
    /// 组织业务:没有组织表,组织网络只含给定组织
    /// </summary>
    public class WebOrganizationBLL
    {
        public List<string> GetOrganizationidByParentID( string parentID )
        {
            // Always returns a one-element list holding parentID, even when it is null.
            return new List<string> { parentID };
        }
    }
}
