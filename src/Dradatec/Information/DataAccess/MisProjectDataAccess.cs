/*
 * Maps MIS_PROJECTS rows, one per system, to MisProjectEntity, and adds two helpers on top of the
 * base mapper's Find and Delete. FindMaxID scans all projects for the highest Id. DeleteAll
 * removes a project after confirming that it exists. The overrides below give the base mapper the
 * shared connection configuration, the table name, the column list and the conversions between a
 * reader row and an entity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

using Util.Database;
using Util.EntityMapping;
using Util.Environment;
using Util.Exceptions;

using Dradatec.Information.Entitys;

namespace Dradatec.Information.DataAccess
{
    /// <summary>
    /// 系统项目数据访问
    /// （必须继承BaseMapper类，否则无法解析该类）
    /// </summary>
    /// <remarks>
    /// 公共类代码生成工具自动生成
    /// 摘要：实现各自功能代码
    /// </remarks>
    public class MisProjectDataAccess : BaseMapper<MisProjectEntity>
    {
        #region 获取最大系统ID
        /// <summary>
        /// 获取最大系统ID
        /// </summary>
        public int FindMaxID()
        {
            // Fetches every project and takes the largest Id, and DefaultIfEmpty supplies 0 when
            // there are no rows. For example, ids 1, 3 and 7 give 7, and an empty table gives 0.
            return Find( ).Select( o => o.Id ).DefaultIfEmpty().Max();
        }
        #endregion

        #region 删除系统节点
        /// <summary>
        /// 删除系统节点
        /// </summary>
        /// <param name="id">系统ID</param>
        public bool DeleteAll( int id )
        {
            // A missing id raises a SoftException with the no-data message instead of returning
            // false.
            var project = Find( p => p.Id == id ).FirstOrDefault();
            if ( project == null ) throw new SoftException( Resources.Message.NoData );
            // Deletes only the MIS_PROJECTS rows whose Id matches the project found above.
            return Delete( o => o.Id == project.Id );
        }
        #endregion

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
            get { return "MIS_PROJECTS"; }
        }
        /// <summary>
        /// 所有字段
        /// </summary>
        public override string AllFields
        {
            get
            {
                // Must list the same columns that ConvertEntity reads and ConvertFields writes.
                return @"ID, DESCRIPTION, IS_ENABLED, CURRENT_VERSION, CURRENT_VERSION_CODE, C_ADMNUSER,
                            C_ADMNDATE, C_MODIUSER, C_MODIDATE ";
            }
        }
        /// <summary>
        /// 转换为实体
        /// </summary>
        /// <param name="reader">数据读取器</param>
        /// <returns>数据实体</returns>
        protected override MisProjectEntity ConvertEntity(IDataReader reader)
        {
            // IS_ENABLED is read as a string here, while the menu and role mappers read it as an
            // integer.
            MisProjectEntity entity = new MisProjectEntity
            {
                Id = GetValue<System.Int32>( reader, "ID" ),
                Description = GetValue<System.String>( reader, "DESCRIPTION" ),
                IsEnabled = GetValue<System.String>( reader, "IS_ENABLED" ),
                CurrentVersion = GetValue<System.String>( reader, "CURRENT_VERSION" ),
                CurrentVersionCode = GetValue<System.String>( reader, "CURRENT_VERSION_CODE" ),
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
        protected override List<DbFieldInfo> ConvertFields(MisProjectEntity model)
        {
            // Pairs each column with the entity value handed to the base mapper for writing.
            List<DbFieldInfo> list = new List<DbFieldInfo>()
            {
                new DbFieldInfo("ID", model.Id ),
                new DbFieldInfo("DESCRIPTION", model.Description ),
                new DbFieldInfo("IS_ENABLED", model.IsEnabled ),
                new DbFieldInfo("CURRENT_VERSION", model.CurrentVersion ),
                new DbFieldInfo("CURRENT_VERSION_CODE", model.CurrentVersionCode ),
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
        public new MisProjectDataAccess SetEntity( MisProjectEntity entity )
        {
            // Hides the base method to return this type, so calls can be chained.
            base.SetEntity( entity );
            return this;
        }
        #endregion
    }
}
