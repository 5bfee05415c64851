/*
 * Maps the mis_rolerights link table, where each row pairs a role with a right.
 * MisRole.RelevanceRightsList creates these entities to check and insert pairs.
 * MisRights.DeleteAll and MisRole.DeleteAll remove them with SQL. The entity has only the two key
 * columns and the usual ConvertEntity and ConvertFields conversions.
 */
using System.Collections.Generic;
using System.Data;
using Util.Mapping;
using Util.Database;
using Util.Service.Entities;

namespace Dradatec.Information.Modules
{
    /// <summary>
    /// 系统角色与资源权限表
    /// </summary>
    public class MisRoleRights : BaseMapper<MisRoleRights>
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
        /// 初始化系统角色与资源权限表
        /// </summary>
        public MisRoleRights() {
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
            // Rows here are deleted directly by SQL in MisRights and MisRole, not only through
            // this mapper.
            get { return "mis_rolerights"; }
        }

        /// <summary>
        /// 角色ID
        /// </summary>
        public int RoleID
        {
            // int, matching MisRole.ID.
            get { return Get<int>("RoleID"); }
            set { Set( "RoleID", value ); }
        }

        /// <summary>
        /// 权限ID
        /// </summary>
        public long RightsID
        {
            // long, matching MisRights.ID.
            get { return Get<long>("RightsID"); }
            set { Set( "RightsID", value ); }
        }

        #endregion

        #region 所有字段

        /// <summary>
        /// 全部字段
        /// </summary>
        public override string AllFields {
            get {
                // There is no ID column; a row is identified by its RoleID and RightsID pair.
                return "RoleID,RightsID";
            }
        }

        #endregion
        
        #region 转换实体

        /// <summary>
        /// 转换实体
        /// </summary>
        /// <param name="reader">读取器</param>
        protected override MisRoleRights ConvertEntity(IDataReader reader) {
            var model = new MisRoleRights();
            // Both columns go through ToValue with the property types, int and long.
            model.RoleID = reader.ToValue<int>("RoleID");
            model.RightsID = reader.ToValue<long>("RightsID");
            return model;
        }

        #endregion

        #region 转换字段

        /// <summary>
        /// 转换为数据库字段,只包含有值的字段
        /// </summary>
        /// <param name="model">模型对象</param>
        protected override List<DbFieldInfo> ConvertFields(MisRoleRights model) {
            var list = new List<DbFieldInfo>();
            // Both columns are always listed, so an insert writes the full pair.
            list.Add( ",RoleID", model.RoleID );
            list.Add( ",RightsID", model.RightsID );
            return list;
        }

        #endregion
    }
}
