/*
 * Maps rows of the MisMenuShortcut table to MisMenuShortcutEntity objects and back for the
 * BaseMapper base class. ConvertEntity reads the six columns named in AllFields from a data
 * reader, and ConvertFields produces the same six columns with matching database types for
 * writing. SetEntity gives an entity to the base class and returns the accessor so calls can be
 * chained.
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
    /// MisMenuShortcutEntity数据访问类
    /// </summary>
    public class MisMenuShortcutDataAccess : BaseMapper<MisMenuShortcutEntity>
    {

        /// <summary>
        /// 从数据库里取实体的数据库连接对象
        /// </summary>
        protected override DbConfig DbReadConfig
        {
            // Reads and writes both go through InformationMySql; a new configuration object is
            // built on each read of either property.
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
            get { return "MisMenuShortcut"; }
        }

        /// <summary>
        /// 表的所有可供操作的字段
        /// </summary>
        public override string AllFields
        {
            get
            {
                // Six columns; ConvertEntity looks each one up by name, so a result set without
                // any of them makes GetOrdinal fail.
                return SqlBuilder.GetFields(MisMenuShortcutEntity.FieldMenuShortcutObjectId,
                    MisMenuShortcutEntity.FieldMenuShortcutRightsObjectId,
                    MisMenuShortcutEntity.FieldMenuShortcutAccountNumber,
                    MisMenuShortcutEntity.FieldMenuShortcutIsFixed,
                    MisMenuShortcutEntity.FieldMenuShortcutCount,
                    MisMenuShortcutEntity.FieldMenuShortcutLastEditTime);
            }
        }

        /// <summary>
        /// 从读取器里获取实体
        /// </summary>
        /// <param name="reader">读取器</param>
        /// <returns>实体</returns>
        protected override MisMenuShortcutEntity ConvertEntity(IDataReader reader)
        {
            // A NULL column skips its assignment and leaves that property at its default value.
            var entity = new MisMenuShortcutEntity();

            // Only the shortcut's own id is read as an Int32; the rights id and the account number
            // that follow are both read as strings.
            var index = reader.GetOrdinal(MisMenuShortcutEntity.FieldMenuShortcutObjectId);
            if (!reader.IsDBNull(index))
                entity.MenuShortcutObjectId = reader.GetInt32(index);

            index = reader.GetOrdinal(MisMenuShortcutEntity.FieldMenuShortcutRightsObjectId);
            if (!reader.IsDBNull(index))
                entity.MenuShortcutRightsObjectId = reader.GetString(index);

            index = reader.GetOrdinal(MisMenuShortcutEntity.FieldMenuShortcutAccountNumber);
            if (!reader.IsDBNull(index))
                entity.MenuShortcutAccountNumber = reader.GetString(index);

            index = reader.GetOrdinal(MisMenuShortcutEntity.FieldMenuShortcutIsFixed);
            // MenuShortcutIsFixed is held as text, read with GetString here and written as
            // DbType.String, not as a boolean.
            if (!reader.IsDBNull(index))
                entity.MenuShortcutIsFixed = reader.GetString(index);


            index = reader.GetOrdinal(MisMenuShortcutEntity.FieldMenuShortcutCount);
            // MenuShortcutCount is read with GetDecimal and written as DbType.Decimal, so the
            // column must come back as a decimal-compatible number for the typed getter to
            // succeed.
            if (!reader.IsDBNull(index))
                entity.MenuShortcutCount = reader.GetDecimal(index);

            index = reader.GetOrdinal(MisMenuShortcutEntity.FieldMenuShortcutLastEditTime);
            if (!reader.IsDBNull(index))
                entity.MenuShortcutLastEditTime = reader.GetDateTime(index);


            return entity;
        }

        /// <summary>
        /// 将实体转换为数据库字段数据
        /// </summary>
        /// <param name="model">实体对象</param>
        /// <returns>数据库字段数据</returns>
        protected override List<DbFieldInfo> ConvertFields(MisMenuShortcutEntity model)
        {
            // Entries follow the AllFields order, and every field is included whether or not it
            // changed.
            var list = new List<DbFieldInfo>();

            list.Add(db.FieldInfo(MisMenuShortcutEntity.FieldMenuShortcutObjectId, model.MenuShortcutObjectId, DbType.Int32));
            list.Add(db.FieldInfo(MisMenuShortcutEntity.FieldMenuShortcutRightsObjectId, model.MenuShortcutRightsObjectId, DbType.String));
            list.Add(db.FieldInfo(MisMenuShortcutEntity.FieldMenuShortcutAccountNumber, model.MenuShortcutAccountNumber, DbType.String));
            list.Add(db.FieldInfo(MisMenuShortcutEntity.FieldMenuShortcutIsFixed, model.MenuShortcutIsFixed, DbType.String));
            list.Add(db.FieldInfo(MisMenuShortcutEntity.FieldMenuShortcutCount, model.MenuShortcutCount, DbType.Decimal));
            list.Add(db.FieldInfo(MisMenuShortcutEntity.FieldMenuShortcutLastEditTime, model.MenuShortcutLastEditTime, DbType.DateTime));
            return list;
        }
        /// <summary>
        /// 设置实体，用于新增、删除、修改
        /// </summary>
        /// <param name="entity">实体</param>
        /// <returns>数据处理器</returns>
        public MisMenuShortcutDataAccess SetEntity(MisMenuShortcutEntity entity)
        {
            // Returns this so the entity can be set and an operation called in one chain.
            SetBaseEntity(entity);
            return this;
        }
    }
}
