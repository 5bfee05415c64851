/*
 * Maps rows of the MisRoleRights table, which pairs a role id with a rights id, to
 * MisRoleRightsEntity objects and back for the BaseMapper base class. ConvertEntity reads the four
 * columns listed in AllFields from a reader row, and ConvertFields turns an entity into those four
 * columns with matching database types for writing. SetEntity passes an entity to the base class
 * and returns the accessor for chaining.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Util;
using Util.Database;
using Util.EntityMapping;
using Dradatec.Information.Entitys;

namespace Dradatec.Information.DataAccess
{
    /// <summary>
    /// MisRoleRightsEntity数据访问类
    /// </summary>
    public class MisRoleRightsDataAccess : BaseMapper<MisRoleRightsEntity>
    {

        /// <summary>
        /// 从数据库里取实体的数据库连接对象
        /// </summary>
        protected override DbConfig DbReadConfig
        {
            // Reads and writes use InformationMySql; each read of either property creates a new
            // configuration object.
            get { return new InformationMySql(); }
        }
        /// <summary>
        /// 把实体的变化写进数据库的数据库连接对象
        /// </summary>
        protected override DbConfig DbWriteConfig
        {
            get { return new InformationMySql(); }
        }

        /// <summary>
        /// 访问的表名
        /// </summary>
        public override string TableName
        {
            get { return "MisRoleRights"; }
        }

        /// <summary>
        /// 表的所有可供操作的字段
        /// </summary>
        public override string AllFields
        {
            get
            {
                // Four columns, all of which ConvertEntity looks up by name, so each must be
                // present in any result set it reads.
                return SqlBuilder.GetFields(MisRoleRightsEntity.FieldRoleRightsObjectId,
                    MisRoleRightsEntity.FieldRoleRightsRoleObjectId,
                    MisRoleRightsEntity.FieldRoleRightsRightsObjectId,
                    MisRoleRightsEntity.FieldRoleRightsLastEditTime);
            }
        }

        /// <summary>
        /// 从读取器里获取实体
        /// </summary>
        /// <param name="reader">读取器</param>
        /// <returns>实体</returns>
        protected override MisRoleRightsEntity ConvertEntity(IDataReader reader)
        {
            // Columns holding NULL are skipped, leaving those properties at their defaults.
            var entity = new MisRoleRightsEntity();

            var index = reader.GetOrdinal(MisRoleRightsEntity.FieldRoleRightsObjectId);
            if (!reader.IsDBNull(index))
                entity.RoleRightsObjectId = reader.GetInt32(index);

            index = reader.GetOrdinal(MisRoleRightsEntity.FieldRoleRightsRoleObjectId);
            // The role and rights ids are read as strings even though this row's own id is an
            // Int32; ConvertFields writes them back as DbType.String, so both directions agree.
            if (!reader.IsDBNull(index))
                entity.RoleRightsRoleObjectId = reader.GetString(index);

            index = reader.GetOrdinal(MisRoleRightsEntity.FieldRoleRightsRightsObjectId);
            if (!reader.IsDBNull(index))
                entity.RoleRightsRightsObjectId = reader.GetString(index);


            // The last-edit time is the only date column and is read with GetDateTime.
            index = reader.GetOrdinal(MisRoleRightsEntity.FieldRoleRightsLastEditTime);
            if (!reader.IsDBNull(index))
                entity.RoleRightsLastEditTime = reader.GetDateTime(index);

            return entity;
        }

        /// <summary>
        /// 将实体转换为数据库字段数据
        /// </summary>
        /// <param name="model">实体对象</param>
        /// <returns>数据库字段数据</returns>
        protected override List<DbFieldInfo> ConvertFields(MisRoleRightsEntity model)
        {
            // One entry per column in AllFields order, typed Int32, String, String and DateTime to
            // match the reader side.
            var list = new List<DbFieldInfo>();

            list.Add(db.FieldInfo(MisRoleRightsEntity.FieldRoleRightsObjectId, model.RoleRightsObjectId, DbType.Int32));
            list.Add(db.FieldInfo(MisRoleRightsEntity.FieldRoleRightsRoleObjectId, model.RoleRightsRoleObjectId, DbType.String));
            list.Add(db.FieldInfo(MisRoleRightsEntity.FieldRoleRightsRightsObjectId, model.RoleRightsRightsObjectId, DbType.String));
            list.Add(db.FieldInfo(MisRoleRightsEntity.FieldRoleRightsLastEditTime, model.RoleRightsLastEditTime, DbType.DateTime));
            return list;
        }
        /// <summary>
        /// 设置实体，用于新增、删除、修改
        /// </summary>
        /// <param name="entity">实体</param>
        /// <returns>数据处理器</returns>
        public MisRoleRightsDataAccess SetEntity(MisRoleRightsEntity entity)
        {
            // Returns this so the entity can be set and a base-class operation called in one
            // chain.
            SetBaseEntity(entity);
            return this;
        }
    }
}
