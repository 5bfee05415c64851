/*
 * Maps the mis_role table and adds two operations on a role's links. RelevanceRightsList adds
 * role–right pairs to mis_rolerights through MisRoleRights. Each pair is checked first and then
 * inserted on one database object created here. DeleteAll removes roles together with their user
 * and right links in one batch of statements. The batch is limited to the current project through
 * ProjectContext.CurrentID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Util.Logs;
using Util.Mapping;
using Util.Database;
using Util.Service.Entities;

namespace Dradatec.Information.Modules
{
    /// <summary>
    /// 系统角色表
    /// </summary>
    public class MisRole : BaseMapper<MisRole>
    {
        #region 数据库配置

        /// <summary>
        /// 数据库读配置
        /// </summary>
        protected override DbConfig DbReadConfig
        {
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
        /// 初始化系统角色表
        /// </summary>
        public MisRole() {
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
            get { return "mis_role"; }
        }

        /// <summary>
        /// 主键
        /// </summary>
        public int ID
        {
            // ID is an int here, while rights IDs are long; MisRoleRights.RoleID is also an int to
            // match.
            get { return Get<int>("ID"); }
            set { Set( "ID", value ); }
        }

        /// <summary>
        /// 所属系统项目ID
        /// </summary>
        public int ProjectID
        {
            get { return Get<int>("ProjectID"); }
            set { Set( "ProjectID", value ); }
        }

        /// <summary>
        /// 角色名称
        /// </summary>
        public string Name
        {
            get { return Get<string>("Name"); }
            set { Set( "Name", value ); }
        }

        /// <summary>
        /// 是否可用
        /// </summary>
        public bool IsEnabled
        {
            get { return Get<bool>("IsEnabled",true); }
            set { Set( "IsEnabled", value ); }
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
        /// 更新标记
        /// </summary>
        public string UpdateFlag
        {
            get { return Get<string>("UpdateFlag"); }
            set { Set( "UpdateFlag", value ); }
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
        /// 数据权限
        /// </summary>
        public int DataAuth
        {
            get { return Get<int>("DataAuth"); }
            set { Set( "DataAuth", value ); }
        }

        /// <summary>
        /// 是否锁定
        /// </summary>
        public int IsLocked
        {
            get { return Get<int>("IsLocked"); }
            set { Set( "IsLocked", value ); }
        }

        #endregion

        #region 所有字段

        /// <summary>
        /// 全部字段
        /// </summary>
        public override string AllFields {
            get {
                // Same columns and order as ConvertEntity and ConvertFields.
                return "ID,ProjectID,Name,IsEnabled,Remark,UpdateFlag" + ",Flag,DataAuth,IsLocked";
            }
        }

        #endregion

        #region 转换实体

        /// <summary>
        /// 转换实体
        /// </summary>
        /// <param name="reader">读取器</param>
        protected override MisRole ConvertEntity(IDataReader reader) {
            var model = new MisRole();
            model.ID = reader.ToValue<int>( "ID" );
            model.ProjectID = reader.ToValue<int>("ProjectID");
            model.Name = reader["Name"].ToStringTrim();
            // IsEnabled is read through ToValue with the bool type, not trimmed like the text
            // columns.
            model.IsEnabled = reader.ToValue<bool>("IsEnabled");
            model.Remark = reader["Remark"].ToStringTrim();
            model.UpdateFlag = reader["UpdateFlag"].ToStringTrim();
            model.Flag = reader["Flag"].ToStringTrim();
            model.DataAuth = reader.ToValue<int>( "DataAuth" );
            model.IsLocked = reader.ToValue<int>( "IsLocked" );
            return model;
        }

        #endregion

        #region 转换字段

        /// <summary>
        /// 转换为数据库字段,只包含有值的字段
        /// </summary>
        /// <param name="model">模型对象</param>
        protected override List<DbFieldInfo> ConvertFields(MisRole model)
        {
            var list = new List<DbFieldInfo>();
            // Only ID is given an explicit DbType, Int32, which matches its int property.
            list.Add( ",ID", model.ID, DbType.Int32 );
            list.Add( ",ProjectID", model.ProjectID );
            list.Add( ",Name", model.Name );
            list.Add( ",IsEnabled", model.IsEnabled );
            list.Add( ",Remark", model.Remark );
            list.Add( ",UpdateFlag", model.UpdateFlag );
            list.Add( ",Flag", model.Flag );
            list.Add( ",DataAuth", model.DataAuth );
            list.Add( ",IsLocked", model.IsLocked );
            return list;
        }

        #endregion

        #region 扩展方法

        /// <summary>
        /// 角色关联权限
        /// </summary>
        /// <param name="id">角色ID</param>
        public bool RelevanceRightsList(int id, List<long> idRightsList) {
            // All inserts go through this one database object, which is disposed when the loop
            // ends or returns early.
            using (var db = CreateDatabase()) {

                // An empty list inserts nothing and returns true.
                foreach (long idRight in idRightsList) {
                    var roleRights = new MisRoleRights();
                    roleRights.RoleID = id;
                    roleRights.RightsID = idRight;
                    // A pair that already exists is skipped and does not count as a failure, so
                    // calling again with the same list is harmless.
                    if (roleRights.ExistsByWhere(p => p.RoleID == id && p.RightsID == idRight))
                        continue;
                    var result = roleRights.Insert(db);
                    // The first insert that reports 0 ends the method with false, and the
                    // remaining rights are not processed.
                    if (result == 0)
                        return false;
                }
                return true;
            }
        }
       

        /// <summary>
        /// 删除角色
        /// </summary>
        public bool DeleteAll(List<int> idList) {
            using (var db = CreateDatabase()) {
                // The role delete is limited to the current project; the mis_userrole and
                // mis_rolerights deletes follow it, sparing the links of roles still standing.
                string sql = @"delete mis_role where ProjectID=@ProjectID and ID in @IDList;delete mis_userrole where RoleID in @IDList and RoleID not in (select ID from mis_role);delete mis_rolerights where RoleID in @IDList and RoleID not in (select ID from mis_role)";
                db.CreateInParam("ProjectID",ProjectContext.CurrentID);
                // The same list is bound once to @IDList and is used by all three statements.
                db.CreateInParam("IDList", idList);
                SubController.AddSubController<int>(sql, "ID", "角色管理", "删除", idList.Count.ToString());
                // Returns true when the call reports any affected rows.
                int result = db.ExecuteSql(sql);
                return result > 0;
            }
        }


        #endregion
    }
}
