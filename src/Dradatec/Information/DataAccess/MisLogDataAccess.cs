/*
 * Maps rows of the MisLog table to MisLogEntity objects and back for the BaseMapper base class.
 * The base class receives the table name, the column list and two conversion hooks: ConvertEntity
 * builds an entity from the current reader row, and ConvertFields turns an entity into typed field
 * values for writing. Both hooks cover the same eighteen columns with matching types, so a column
 * added or removed must be changed in AllFields, ConvertEntity and ConvertFields together.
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
    /// MisLogEntity数据访问类
    /// </summary>
    public class MisLogDataAccess : BaseMapper<MisLogEntity>
    {

        /// <summary>
        /// 从数据库里取实体的数据库连接对象
        /// </summary>
        protected override DbConfig DbReadConfig
        {
            // Reads and writes both use InformationMySql; a new configuration object is created
            // each time either property is read, so none is shared between calls.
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
            // Table name the base class works with for every operation of this accessor.
            get { return "MisLog"; }
        }

        /// <summary>
        /// 表的所有可供操作的字段
        /// </summary>
        public override string AllFields
        {
            get
            {
                // Lists all eighteen columns. ConvertEntity calls GetOrdinal for each of these
                // names, so any result set it reads must contain all of them or the lookup fails.
                return SqlBuilder.GetFields(MisLogEntity.FieldLogObjectId,
                    MisLogEntity.FieldLogType,
                    MisLogEntity.FieldLogAccount,
                    MisLogEntity.FieldLogTableName,
                    MisLogEntity.FieldLogTableKey,
                    MisLogEntity.FieldLogField,
                    MisLogEntity.FieldLogOldValue,
                    MisLogEntity.FieldLogNewValue,
                    MisLogEntity.FieldLogApp,
                    MisLogEntity.FieldLogController,
                    MisLogEntity.FieldLogActionName,
                    MisLogEntity.FieldLogDescription,
                    MisLogEntity.FieldLogUrl,
                    MisLogEntity.FieldLogCostTime,
                    MisLogEntity.FieldLogQuery,
                    MisLogEntity.FieldLogIp,
                    MisLogEntity.FieldLogCookie,
                    MisLogEntity.FieldLogTime);
            }
        }

        /// <summary>
        /// 从读取器里获取实体
        /// </summary>
        /// <param name="reader">读取器</param>
        /// <returns>实体</returns>
        protected override MisLogEntity ConvertEntity(IDataReader reader)
        {
            // Properties keep their default values unless a column holds data; for example, a NULL
            // LogTime skips its assignment and leaves the entity's default LogTime in place.
            var entity = new MisLogEntity();

            // Columns are looked up by name, not position, so their order in the query does not
            // matter; the same index variable is reused for each column below.
            var index = reader.GetOrdinal(MisLogEntity.FieldLogObjectId);
            // GetInt32 needs the column to come back as a 32-bit integer; a column returned with
            // another type makes the typed getter throw instead of converting.
            if (!reader.IsDBNull(index))
                entity.LogObjectId = reader.GetInt32(index);

            index = reader.GetOrdinal(MisLogEntity.FieldLogType);
            if (!reader.IsDBNull(index))
                entity.LogType = reader.GetString(index);

            index = reader.GetOrdinal(MisLogEntity.FieldLogAccount);
            if (!reader.IsDBNull(index))
                entity.LogAccount = reader.GetString(index);

            index = reader.GetOrdinal(MisLogEntity.FieldLogTableName);
            if (!reader.IsDBNull(index))
                entity.LogTableName = reader.GetString(index);

            index = reader.GetOrdinal(MisLogEntity.FieldLogTableKey);
            if (!reader.IsDBNull(index))
                entity.LogTableKey = reader.GetString(index);

            index = reader.GetOrdinal(MisLogEntity.FieldLogField);
            if (!reader.IsDBNull(index))
                entity.LogField = reader.GetString(index);

            index = reader.GetOrdinal(MisLogEntity.FieldLogOldValue);
            if (!reader.IsDBNull(index))
                entity.LogOldValue = reader.GetString(index);

            index = reader.GetOrdinal(MisLogEntity.FieldLogNewValue);
            if (!reader.IsDBNull(index))
                entity.LogNewValue = reader.GetString(index);

            index = reader.GetOrdinal(MisLogEntity.FieldLogApp);
            if (!reader.IsDBNull(index))
                entity.LogApp = reader.GetString(index);

            index = reader.GetOrdinal(MisLogEntity.FieldLogController);
            if (!reader.IsDBNull(index))
                entity.LogController = reader.GetString(index);

            index = reader.GetOrdinal(MisLogEntity.FieldLogActionName);
            if (!reader.IsDBNull(index))
                entity.LogActionName = reader.GetString(index);

            index = reader.GetOrdinal(MisLogEntity.FieldLogDescription);
            if (!reader.IsDBNull(index))
                entity.LogDescription = reader.GetString(index);

            index = reader.GetOrdinal(MisLogEntity.FieldLogUrl);
            if (!reader.IsDBNull(index))
                entity.LogUrl = reader.GetString(index);

            index = reader.GetOrdinal(MisLogEntity.FieldLogCostTime);
            // LogCostTime is read with GetString and written as DbType.String in ConvertFields, so
            // both directions treat it as text.
            if (!reader.IsDBNull(index))
                entity.LogCostTime = reader.GetString(index);

            index = reader.GetOrdinal(MisLogEntity.FieldLogQuery);
            if (!reader.IsDBNull(index))
                entity.LogQuery = reader.GetString(index);

            index = reader.GetOrdinal(MisLogEntity.FieldLogIp);
            if (!reader.IsDBNull(index))
                entity.LogIp = reader.GetString(index);

            index = reader.GetOrdinal(MisLogEntity.FieldLogCookie);
            if (!reader.IsDBNull(index))
                entity.LogCookie = reader.GetString(index);


            // LogTime is the only date column in this table and is the only one read with
            // GetDateTime.
            index = reader.GetOrdinal(MisLogEntity.FieldLogTime);
            if (!reader.IsDBNull(index))
                entity.LogTime = reader.GetDateTime(index);


            return entity;
        }

        /// <summary>
        /// 将实体转换为数据库字段数据
        /// </summary>
        /// <param name="model">实体对象</param>
        /// <returns>数据库字段数据</returns>
        protected override List<DbFieldInfo> ConvertFields(MisLogEntity model)
        {
            // Builds one entry per column in the same order as AllFields, each paired with the
            // type the reader side expects: Int32 for LogObjectId, DateTime for LogTime and String
            // for the other sixteen.
            var list = new List<DbFieldInfo>();

            list.Add(db.FieldInfo(MisLogEntity.FieldLogObjectId, model.LogObjectId, DbType.Int32));
            // String properties are passed as they are; this method does no null or length
            // checking, so whatever the entity holds goes into the field list.
            list.Add(db.FieldInfo(MisLogEntity.FieldLogType, model.LogType, DbType.String));
            list.Add(db.FieldInfo(MisLogEntity.FieldLogAccount, model.LogAccount, DbType.String));
            list.Add(db.FieldInfo(MisLogEntity.FieldLogTableName, model.LogTableName, DbType.String));
            list.Add(db.FieldInfo(MisLogEntity.FieldLogTableKey, model.LogTableKey, DbType.String));
            list.Add(db.FieldInfo(MisLogEntity.FieldLogField, model.LogField, DbType.String));
            list.Add(db.FieldInfo(MisLogEntity.FieldLogOldValue, model.LogOldValue, DbType.String));
            list.Add(db.FieldInfo(MisLogEntity.FieldLogNewValue, model.LogNewValue, DbType.String));
            list.Add(db.FieldInfo(MisLogEntity.FieldLogApp, model.LogApp, DbType.String));
            list.Add(db.FieldInfo(MisLogEntity.FieldLogController, model.LogController, DbType.String));
            list.Add(db.FieldInfo(MisLogEntity.FieldLogActionName, model.LogActionName, DbType.String));
            list.Add(db.FieldInfo(MisLogEntity.FieldLogDescription, model.LogDescription, DbType.String));
            list.Add(db.FieldInfo(MisLogEntity.FieldLogUrl, model.LogUrl, DbType.String));

            list.Add(db.FieldInfo(MisLogEntity.FieldLogCostTime, model.LogCostTime, DbType.String));
            list.Add(db.FieldInfo(MisLogEntity.FieldLogQuery, model.LogQuery, DbType.String));
            list.Add(db.FieldInfo(MisLogEntity.FieldLogIp, model.LogIp, DbType.String));
            list.Add(db.FieldInfo(MisLogEntity.FieldLogCookie, model.LogCookie, DbType.String));
            // The list always holds all eighteen fields, whether or not their values changed since
            // the entity was read.
            list.Add(db.FieldInfo(MisLogEntity.FieldLogTime, model.LogTime, DbType.DateTime));
            return list;
        }
        /// <summary>
        /// 设置实体，用于新增、删除、修改
        /// </summary>
        /// <param name="entity">实体</param>
        /// <returns>数据处理器</returns>
        public MisLogDataAccess SetEntity(MisLogEntity entity)
        {
            // Returns this accessor so that setting the entity and calling a base-class operation
            // can be written as one chain.
            SetBaseEntity(entity);
            return this;
        }
    }
}
