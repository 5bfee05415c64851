/*
 * Maps rows of the MisUser table to MisUserEntity objects and back for the BaseMapper base class.
 * ConvertEntity fills an entity from the nine columns named in AllFields, skipping any that are
 * NULL, and ConvertFields produces the same nine columns with matching types for writing. Unlike
 * the log and role-rights tables, the user id here is handled as a string in both directions.
 * SetEntity passes an entity to the base class and returns the accessor for chaining.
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
    /// MisUserEntity数据访问类
    /// </summary>
    public class MisUserDataAccess : BaseMapper<MisUserEntity>
    {

        /// <summary>
        /// 从数据库里取实体的数据库连接对象
        /// </summary>
        protected override DbConfig DbReadConfig
        {
            // Reads and writes both use InformationMySql, with a new configuration object created
            // on each read of either property.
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
            get { return "MisUser"; }
        }

        /// <summary>
        /// 表的所有可供操作的字段
        /// </summary>
        public override string AllFields
        {
            get
            {
                // Nine columns; ConvertEntity calls GetOrdinal on each, so a result set missing
                // any of them cannot be converted.
                return SqlBuilder.GetFields(MisUserEntity.FieldUserObjectId,
                    MisUserEntity.FieldUserName,
                    MisUserEntity.FieldUserDescription,
                    MisUserEntity.FieldUserAccount,
                    MisUserEntity.FieldUserPassword,
                    MisUserEntity.FieldUserIsAdmin,
                    MisUserEntity.FieldUserIsLock,
                    MisUserEntity.FieldUserDefaultMenu,
                    MisUserEntity.FieldUserLastEditTime);
            }
        }

        /// <summary>
        /// 从读取器里获取实体
        /// </summary>
        /// <param name="reader">读取器</param>
        /// <returns>实体</returns>
        protected override MisUserEntity ConvertEntity(IDataReader reader)
        {
            // Properties stay at their defaults for any column that holds NULL.
            var entity = new MisUserEntity();

            var index = reader.GetOrdinal(MisUserEntity.FieldUserObjectId);
            // UserObjectId is read with GetString and written as DbType.String, so the id column
            // must come back as text for the typed getter to succeed.
            if (!reader.IsDBNull(index))
                entity.UserObjectId = reader.GetString(index);

            index = reader.GetOrdinal(MisUserEntity.FieldUserName);
            if (!reader.IsDBNull(index))
                entity.UserName = reader.GetString(index);

            index = reader.GetOrdinal(MisUserEntity.FieldUserDescription);
            if (!reader.IsDBNull(index))
                entity.UserDescription = reader.GetString(index);

            index = reader.GetOrdinal(MisUserEntity.FieldUserAccount);
            if (!reader.IsDBNull(index))
                entity.UserAccount = reader.GetString(index);

            index = reader.GetOrdinal(MisUserEntity.FieldUserPassword);
            // The password value is copied exactly as the reader returns it; this method applies
            // no transformation.
            if (!reader.IsDBNull(index))
                entity.UserPassword = reader.GetString(index);

            index = reader.GetOrdinal(MisUserEntity.FieldUserIsAdmin);
            // UserIsAdmin and UserIsLock are held as text flags, read with GetString and written
            // as DbType.String rather than as booleans.
            if (!reader.IsDBNull(index))
                entity.UserIsAdmin = reader.GetString(index);

            index = reader.GetOrdinal(MisUserEntity.FieldUserIsLock);
            if (!reader.IsDBNull(index))
                entity.UserIsLock = reader.GetString(index);

            index = reader.GetOrdinal(MisUserEntity.FieldUserDefaultMenu);
            if (!reader.IsDBNull(index))
                entity.UserDefaultMenu = reader.GetString(index);


            // UserLastEditTime is the only date column and is read with GetDateTime.
            index = reader.GetOrdinal(MisUserEntity.FieldUserLastEditTime);
            if (!reader.IsDBNull(index))
                entity.UserLastEditTime = reader.GetDateTime(index);

            return entity;
        }

        /// <summary>
        /// 将实体转换为数据库字段数据
        /// </summary>
        /// <param name="model">实体对象</param>
        /// <returns>数据库字段数据</returns>
        protected override List<DbFieldInfo> ConvertFields(MisUserEntity model)
        {
            // Entries follow the AllFields order: eight String fields and one DateTime field, all
            // included on every call.
            var list = new List<DbFieldInfo>();

            list.Add(db.FieldInfo(MisUserEntity.FieldUserObjectId, model.UserObjectId, DbType.String));
            list.Add(db.FieldInfo(MisUserEntity.FieldUserName, model.UserName, DbType.String));
            list.Add(db.FieldInfo(MisUserEntity.FieldUserDescription, model.UserDescription, DbType.String));
            list.Add(db.FieldInfo(MisUserEntity.FieldUserAccount, model.UserAccount, DbType.String));
            // The password property is passed through as the entity holds it; nothing here alters
            // it.
            list.Add(db.FieldInfo(MisUserEntity.FieldUserPassword, model.UserPassword, DbType.String));
            list.Add(db.FieldInfo(MisUserEntity.FieldUserIsAdmin, model.UserIsAdmin, DbType.String));
            list.Add(db.FieldInfo(MisUserEntity.FieldUserIsLock, model.UserIsLock, DbType.String));
            list.Add(db.FieldInfo(MisUserEntity.FieldUserDefaultMenu, model.UserDefaultMenu, DbType.String));
            list.Add(db.FieldInfo(MisUserEntity.FieldUserLastEditTime, model.UserLastEditTime, DbType.DateTime));
            return list;
        }
        /// <summary>
        /// 设置实体，用于新增、删除、修改
        /// </summary>
        /// <param name="entity">实体</param>
        /// <returns>数据处理器</returns>
        public MisUserDataAccess SetEntity(MisUserEntity entity)
        {
            // Returns this so the entity can be set and an operation called in one chain.
            SetBaseEntity(entity);
            return this;
        }
    }
}
