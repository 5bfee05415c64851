/*
 * Maps rows of the MisUserOnline table to MisUserOnlineEntity objects and back for the BaseMapper
 * base class. ConvertEntity reads the seven columns named in AllFields from a reader row, leaving
 * NULL columns at their defaults, and ConvertFields produces the same seven columns with matching
 * database types for writing. SetEntity passes an entity to the base class and returns the
 * accessor for chaining.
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
    /// MisUserOnlineEntity数据访问类
    /// </summary>
    public class MisUserOnlineDataAccess : BaseMapper<MisUserOnlineEntity>
    {

        /// <summary>
        /// 从数据库里取实体的数据库连接对象
        /// </summary>
        protected override DbConfig DbReadConfig
        {
            // Reads and writes both use InformationMySql; each read of either property creates a
            // new configuration object.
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
            // Table name the base class works with for this accessor.
            get { return "MisUserOnline"; }
        }

        /// <summary>
        /// 表的所有可供操作的字段
        /// </summary>
        public override string AllFields
        {
            get
            {
                // Seven columns; each is looked up by name in ConvertEntity, so all must appear in
                // any result set it converts.
                return SqlBuilder.GetFields(MisUserOnlineEntity.FieldUserOnlineObjectId,
                    MisUserOnlineEntity.FieldUserOnlineAccountNumber,
                    MisUserOnlineEntity.FieldUserOnlineIp,
                    MisUserOnlineEntity.FieldUserOnlineState,
                    MisUserOnlineEntity.FieldUserOnlineLogout,
                    MisUserOnlineEntity.FieldUserOnlineLastEditTime,
                    MisUserOnlineEntity.FieldUserOnlineCreateTime);
            }
        }

        /// <summary>
        /// 从读取器里获取实体
        /// </summary>
        /// <param name="reader">读取器</param>
        /// <returns>实体</returns>
        protected override MisUserOnlineEntity ConvertEntity(IDataReader reader)
        {
            // Any column holding NULL skips its assignment and keeps that property's default
            // value.
            var entity = new MisUserOnlineEntity();

            var index = reader.GetOrdinal(MisUserOnlineEntity.FieldUserOnlineObjectId);
            // The row id is read as a string, like the account number, ip, state and logout values
            // that follow.
            if (!reader.IsDBNull(index))
                entity.UserOnlineObjectId = reader.GetString(index);

            index = reader.GetOrdinal(MisUserOnlineEntity.FieldUserOnlineAccountNumber);
            if (!reader.IsDBNull(index))
                entity.UserOnlineAccountNumber = reader.GetString(index);

            index = reader.GetOrdinal(MisUserOnlineEntity.FieldUserOnlineIp);
            if (!reader.IsDBNull(index))
                entity.UserOnlineIp = reader.GetString(index);

            index = reader.GetOrdinal(MisUserOnlineEntity.FieldUserOnlineState);
            if (!reader.IsDBNull(index))
                entity.UserOnlineState = reader.GetString(index);

            index = reader.GetOrdinal(MisUserOnlineEntity.FieldUserOnlineLogout);
            if (!reader.IsDBNull(index))
                entity.UserOnlineLogout = reader.GetString(index);


            // There are two date columns, last edit and creation; both are read with GetDateTime
            // and written as DbType.DateTime.
            index = reader.GetOrdinal(MisUserOnlineEntity.FieldUserOnlineLastEditTime);
            if (!reader.IsDBNull(index))
                entity.UserOnlineLastEditTime = reader.GetDateTime(index);

            index = reader.GetOrdinal(MisUserOnlineEntity.FieldUserOnlineCreateTime);
            if (!reader.IsDBNull(index))
                entity.UserOnlineCreateTime = reader.GetDateTime(index);


            return entity;
        }

        /// <summary>
        /// 将实体转换为数据库字段数据
        /// </summary>
        /// <param name="model">实体对象</param>
        /// <returns>数据库字段数据</returns>
        protected override List<DbFieldInfo> ConvertFields(MisUserOnlineEntity model)
        {
            // Entries follow the AllFields order: five String fields, then the two DateTime
            // fields.
            var list = new List<DbFieldInfo>();

            list.Add(db.FieldInfo(MisUserOnlineEntity.FieldUserOnlineObjectId, model.UserOnlineObjectId, DbType.String));
            list.Add(db.FieldInfo(MisUserOnlineEntity.FieldUserOnlineAccountNumber, model.UserOnlineAccountNumber, DbType.String));
            list.Add(db.FieldInfo(MisUserOnlineEntity.FieldUserOnlineIp, model.UserOnlineIp, DbType.String));
            list.Add(db.FieldInfo(MisUserOnlineEntity.FieldUserOnlineState, model.UserOnlineState, DbType.String));
            list.Add(db.FieldInfo(MisUserOnlineEntity.FieldUserOnlineLogout, model.UserOnlineLogout, DbType.String));
            list.Add(db.FieldInfo(MisUserOnlineEntity.FieldUserOnlineLastEditTime, model.UserOnlineLastEditTime, DbType.DateTime));
            list.Add(db.FieldInfo(MisUserOnlineEntity.FieldUserOnlineCreateTime, model.UserOnlineCreateTime, DbType.DateTime));
            return list;
        }
        /// <summary>
        /// 设置实体，用于新增、删除、修改
        /// </summary>
        /// <param name="entity">实体</param>
        /// <returns>数据处理器</returns>
        public MisUserOnlineDataAccess SetEntity(MisUserOnlineEntity entity)
        {
            // Returns this so the entity can be set and a base-class operation called in one
            // chain.
            SetBaseEntity(entity);
            return this;
        }
    }
}
