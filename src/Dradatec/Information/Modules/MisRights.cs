/*
 * Maps the mis_rights table of button-level rights onto an entity whose properties read and write
 * named column values through the base class's Get and Set. Reads and writes both go to
 * InformationDbConfig.Config. ConvertEntity turns one reader row into a fresh entity, and
 * ConvertFields turns an entity back into column and value pairs. Every query method here passes
 * its rows through ConvertEntity. Rights can be loaded for a user, for one role, or grouped by
 * MenuID, and DeleteAll removes a right's role links in the current project.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using Util.Mapping;
using Util.Database;
using Util.Service.Entities;

namespace Dradatec.Information.Modules
{
    /// <summary>
    /// 系统资源表-按钮权限
    /// </summary>
    public class MisRights : BaseMapper<MisRights>
    {
        #region 数据库配置

        /// <summary>
        /// 数据库读配置
        /// </summary>
        protected override DbConfig DbReadConfig
        {
            // Read and write return the same configuration, so rows written through this mapper
            // are read back from the same database.
            get { return InformationDbConfig.Config; }
        }

        /// <summary>
        /// 数据库写配置
        /// </summary>
        protected override DbConfig DbWriteConfig
        {
            get { return InformationDbConfig.Config; }
        }

        #endregion

        #region 构造方法

        /// <summary>
        /// 初始化系统资源表-按钮权限
        /// </summary>
        public MisRights() {
            // ConvertEntity builds each row's entity through this constructor, so every loaded
            // entity runs both init calls before its properties are filled.
            this.__Init();
            this.__InitModel();
        }

        #endregion

        #region 属性

        /// <summary>
        /// 表名
        /// </summary>
        public override string TableName
        {
            get { return "mis_rights"; }
        }

        /// <summary>
        /// 主键标识
        /// </summary>
        public long ID
        {
            get { return Get<long>("ID"); }
            set { Set( "ID", value ); }
        }

        /// <summary>
        /// 项目ID
        /// </summary>
        public int ProjectID
        {
            get { return Get<int>("ProjectID"); }
            set { Set( "ProjectID", value ); }
        }

        /// <summary>
        /// 所属父节点ID
        /// </summary>
        public int MenuID
        {
            get { return Get<int>("MenuID"); }
            set { Set( "MenuID", value ); }
        }

        /// <summary>
        /// 权限名称
        /// </summary>
        public string Name
        {
            get { return Get<string>("Name"); }
            set { Set( "Name", value ); }
        }

        /// <summary>
        /// 排序
        /// </summary>
        public int Sort
        {
            get { return Get<int>("Sort"); }
            set { Set( "Sort", value ); }
        }

        /// <summary>
        /// 说明
        /// </summary>
        public string Remark
        {
            get { return Get<string>("Remark"); }
            set { Set( "Remark", value ); }
        }

        /// <summary>
        /// 标识
        /// </summary>
        public string Flag
        {
            get { return Get<string>("Flag"); }
            set { Set( "Flag", value ); }
        }

        /// <summary>
        /// 类型(MisMenuType)
        /// </summary>
        public int Type
        {
            get { return Get<int>("Type"); }
            set { Set( "Type", value ); }
        }

        /// <summary>
        /// 是否子项
        /// </summary>
        public bool IsChild
        {
            get { return Get<bool>("IsChild"); }
            set { Set( "IsChild", value ); }
        }

        #endregion

        #region 所有字段

        /// <summary>
        /// 全部字段
        /// </summary>
        public override string AllFields {
            get {
                // Holds the same columns, in the same order, as ConvertEntity and ConvertFields; a
                // new column has to be added in all three places.
                return "ID,ProjectID,MenuID,Name,Sort,Remark" + ",Flag,Type,IsChild";
            }
        }

        #endregion
        
        #region 转换实体

        /// <summary>
        /// 转换实体
        /// </summary>
        /// <param name="reader">读取器</param>
        protected override MisRights ConvertEntity(IDataReader reader) {
            var model = new MisRights();
            // Numeric columns go through ToValue with the property's own type, while text columns
            // are trimmed, so Name and Remark come back without leading or trailing spaces.
            model.ID = reader.ToValue<long>("ID");
            model.ProjectID = reader.ToValue<int>("ProjectID");
            model.MenuID = reader.ToValue<int>("MenuID");
            model.Name = reader["Name"].ToStringTrim();
            model.Sort = reader.ToValue<int>("Sort");
            model.Remark = reader["Remark"].ToStringTrim();
            model.Flag = reader["Flag"].ToStringTrim();
            model.Type = reader.ToValue<int>( "Type" );
            model.IsChild = reader.ToValue<bool>( "IsChild" );
            return model;
        }

        #endregion

        #region 转换字段

        /// <summary>
        /// 转换为数据库字段,只包含有值的字段
        /// </summary>
        /// <param name="model">模型对象</param>
        protected override List<DbFieldInfo> ConvertFields(MisRights model) {
            var list = new List<DbFieldInfo>();
            // Every column name starts with a comma, as in the other mappers here; keep that form
            // when adding a column.
            list.Add( ",ID", model.ID );
            list.Add( ",ProjectID", model.ProjectID );
            list.Add( ",MenuID", model.MenuID );
            list.Add( ",Name", model.Name );
            list.Add( ",Sort", model.Sort );
            list.Add( ",Remark", model.Remark );
            list.Add( ",Flag", model.Flag );
            list.Add( ",Type", model.Type );
            list.Add( ",IsChild", model.IsChild );
            return list;
        }

        #endregion

        #region 扩展方法

        /// <summary>
        /// 通过用户id获取权限列表
        /// </summary>
        public List<MisRights> GetRightsByUserID(int userID, bool isSuperManager = false) {
            StringBuilder sb = new StringBuilder();

            // A super administrator gets every row of mis_rights regardless of roles;
            // isSuperManager defaults to false, so callers must ask for this case explicitly.
            if (isSuperManager) {//超级管理管理员,管理所有权限
                sb.Append("select ID,ProjectID,MenuID,Name,Sort,Remark from mis_rights");
            }
            else {
                // Otherwise rows come from v_RoleRights for each RoleID the user has in
                // mis_userrole, so a user with no roles gets an empty list.
                sb.Append("select [ID],[ProjectID],[MenuID],[Name],[Sort],[Remark] from v_RoleRights where RoleID in (select RoleID from mis_userrole where UserID=@userID)");
            }

            //获取权限
            return Util.Database.DbHelper.Instance.Reader( InformationDbConfig.Config, sb.ToString(),
                p => {
                    // @userID is bound in both branches, and the super administrator query does
                    // not reference it.
                    p.CreateInParam( "userID", userID );
                }, this.ConvertEntity );

        }

        /// <summary>
        /// 通过角色ID获取权限列表
        /// </summary>
        /// <param name="roleID">角色ID</param>
        public List<MisRights> GetRightsByRoleID(int roleID) {
            StringBuilder sb = new StringBuilder();

            // Only rights linked to this exact role are returned; a role with no links gives an
            // empty list.
            sb.Append("select [ID],[ProjectID],[MenuID],[Name],[Sort],[Remark] from v_RoleRights where RoleID=@roleID");

            //获取权限
            return Util.Database.DbHelper.Instance.Reader( InformationDbConfig.Config, sb.ToString(),
                p => {
                    p.CreateInParam( "roleID", roleID );
                }, this.ConvertEntity );
        }

        /// <summary>
        /// 获取所有系统资源表-按钮权限字典
        /// </summary>
        public Dictionary<int, List<MisRights>> GetEntitysDictionary() {
            // All rows from the base Reader are converted first, and only then grouped, so the
            // reader is closed before the dictionary is built.
            var entities = new List<MisRights>();
            using (var reader = DataBase.Reader()) {
                while (reader.Read()) {
                    entities.Add( ConvertEntity( reader.Value ) );
                }
            }
            var dic = new Dictionary<int, List<MisRights>>();
            foreach (var item in entities) {
                // Rights keep their read order inside each MenuID group. Example: rows with MenuID
                // 3, 3, 5 give {3: [first, second], 5: [third]}.
                if (dic.ContainsKey( item.MenuID )) {
                    dic[item.MenuID].Add( item );
                } else {
                    dic.Add( item.MenuID, new List<MisRights>() { item } );
                }
            }
            return dic;
        }

        /// <summary>
        /// 删除右边栏权限列表
        /// </summary>
        /// <param name="id">主键id</param>
        public bool DeleteAll(long id) {
            // The statement removes only links in mis_rolerights for this right within the current
            // project; the mis_rights row itself stays.
            const string sqlSelectProjectIDInRoleRights =
                @"DELETE FROM mis_rolerights WHERE RightsID = @id AND ProjectID = @ProjectID;";
            
            // Returns true only when at least one link row was deleted, so a right with no links
            // in this project gives false.
            return DataBase.ExecuteSql( sqlSelectProjectIDInRoleRights, db => {
                // The project parameter takes its name from InformationDbConfig.DbParamName, which
                // has to match @ProjectID in the statement; its value is ProjectContext.CurrentID.
                db.CreateInParam( InformationDbConfig.DbParamName, ProjectContext.CurrentID );
                db.CreateInParam( "id", id );
            } ) > 0;
        }
        #endregion
    }
}
