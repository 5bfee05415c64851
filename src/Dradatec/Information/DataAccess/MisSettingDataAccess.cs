/*
 * Maps MIS_SETTING rows to MisSettingEntity; each row is a named and coded setting for a project,
 * with an enabled flag, a description and a sort number. The class adds no queries of its own. The
 * overrides only give the base mapper the shared connection configuration, the table and column
 * names, and the conversions between a reader row and an entity. All reads and writes therefore go
 * through the base mapper's own methods.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Util.Database;
using Util.EntityMapping;
using Util.Environment;

using Dradatec.Information.Entitys;

namespace Dradatec.Information.DataAccess
{
    /// <summary>
    /// 系统设置数据访问
    /// </summary>
    /// <remarks>
    /// 公共类代码生成工具自动生成
    /// 摘要：实现各自功能代码
    /// </remarks>
    public class MisSettingDataAccess : BaseMapper<MisSettingEntity>
    {
        #region 属性重写
        /// <summary>
        /// 读库配置
        /// </summary>
        protected override DbConfig DbReadConfig
        {
            // Reads and writes use the same connection configuration.
            get { return Dradatec.Common.Global.LinkInformation; }
        }
        /// <summary>
        /// 写库配置
        /// </summary>
        protected override DbConfig DbWriteConfig
        {
            get { return Dradatec.Common.Global.LinkInformation; }
        }
        /// <summary>
        /// 数据库表名
        /// </summary>
        public override string TableName
        {
            get { return "MIS_SETTING"; }
        }
        /// <summary>
        /// 所有字段
        /// </summary>
        public override string AllFields
        {
            get
            {
                // Unlike the other tables here, the system column is PROJECT_ID, and the order
                // column is ORDER_NO without the C_ prefix.
                return @"ID, PROJECT_ID, TEXT, CODE, IS_ENABLED, DESCRIPTION, ORDER_NO, C_ADMNUSER,
                            C_ADMNDATE, C_MODIUSER, C_MODIDATE ";
            }
        }
        /// <summary>
        /// 转换为实体
        /// </summary>
        /// <param name="reader">数据读取器</param>
        /// <returns>数据实体</returns>
        protected override MisSettingEntity ConvertEntity( IDataReader reader )
        {
            // ID is read as a 64-bit value, and IS_ENABLED is read as a string into Enabled,
            // unlike the integer flag used for menus and roles.
            MisSettingEntity entity = new MisSettingEntity
            {
                Id = GetValue<System.Int64>( reader, "ID" ),
                ProjectId = GetValue<System.Int32>( reader, "PROJECT_ID" ),
                Text = GetValue<System.String>( reader, "TEXT" ),
                Code = GetValue<System.String>( reader, "CODE" ),
                Enabled = GetValue<System.String>( reader, "IS_ENABLED" ),
                Description = GetValue<System.String>( reader, "DESCRIPTION" ),
                OrderNo = GetValue<System.Decimal>( reader, "ORDER_NO" ),
                AdmnUser = GetValue<System.Int32>( reader, "C_ADMNUSER" ),
                AdmnDate = GetValue<System.DateTime>( reader, "C_ADMNDATE" ),
                ModiUser = GetValue<System.Int32>( reader, "C_MODIUSER" ),
                ModiDate = GetValue<System.DateTime>( reader, "C_MODIDATE" )
            };
            return entity;
        }
        /// <summary>
        /// 转换为字段列表
        /// </summary>
        /// <param name="model">数据实体</param>
        /// <returns>字段列表</returns>
        protected override List<DbFieldInfo> ConvertFields(MisSettingEntity model)
        {
            // Writes back all eleven columns listed in AllFields, with Enabled going to
            // IS_ENABLED.
            List<DbFieldInfo> list = new List<DbFieldInfo>()
            {
                new DbFieldInfo("ID", model.Id ),
                new DbFieldInfo("PROJECT_ID", model.ProjectId ),
                new DbFieldInfo("TEXT", model.Text ),
                new DbFieldInfo("CODE", model.Code ),
                new DbFieldInfo("IS_ENABLED", model.Enabled ),
                new DbFieldInfo("DESCRIPTION", model.Description ),
                new DbFieldInfo("ORDER_NO", model.OrderNo ),
                new DbFieldInfo("C_ADMNUSER", model.AdmnUser ),
                new DbFieldInfo("C_ADMNDATE", model.AdmnDate ),
                new DbFieldInfo("C_MODIUSER", model.ModiUser ),
                new DbFieldInfo("C_MODIDATE", model.ModiDate )
            };
            return list;
        }
        #endregion

        #region 设置实体
        /// <summary>
        /// 设置数据实体
        /// </summary>
        /// <param name="entity">数据实体</param>
        /// <returns>当前数据访问对象</returns>
        public new MisSettingDataAccess SetEntity( MisSettingEntity entity )
        {
            // Hides the base method to return this type, so calls can be chained.
            base.SetEntity( entity );
            return this;
        }
        #endregion
    }
}
