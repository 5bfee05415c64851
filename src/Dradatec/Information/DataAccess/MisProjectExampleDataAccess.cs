/*
 * Maps MIS_PROJECT_EXAMPLE rows to MisProjectExampleEntity; each row ties a system to an example
 * id with a URL, execution times and task text. Besides the standard overrides, ChangePulled sets
 * IS_PULLED through the base mapper's Update. It changes every row that matches both the caller's
 * expression and the optional project and example filters. The date columns are read as DateTime?,
 * so database nulls stay null.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Data;

using Util.Database;
using Util.EntityMapping;

using Dradatec.Information.Entitys;

namespace Dradatec.Information.DataAccess
{
    /// <summary>
    /// 待办示例数据访问
    /// （必须继承BaseMapper类，否则无法解析该类）
    /// </summary>
    /// <remarks>
    /// 公共类代码生成工具自动生成
    /// 摘要：实现各自功能代码
    /// </remarks>
    public class MisProjectExampleDataAccess: BaseMapper<MisProjectExampleEntity>
    {
        /// <summary>
        /// 根据条件修改是否拉取
        /// </summary>
        /// <param name="expression">条件表达式</param>        
        /// <param name="isPulled">是否Pulled</param>
        /// <param name="projectID">项目ID</param>
        /// <param name="exampleID">待办示例ID</param>
        /// <returns>结果</returns>
        public bool ChangePulled( System.Linq.Expressions.Expression<Func<MisProjectExampleEntity, bool>> expression, bool isPulled,
            int? projectID = null, long? exampleID = null )
        {
            // Both lists start empty and only supplied arguments add filters, so when both ids are
            // null the update is limited by expression alone.
            List<DbFieldInfo> fields = new List<DbFieldInfo>();
            List<DbFilterInfo> filters = new List<DbFilterInfo>();
            // A filter is added only when the nullable argument has a value; for example,
            // projectID 3 with exampleID null restricts the update to ProjectID 3 alone.
            if ( projectID != null ) filters.Add( new DbFilterInfo( MisProjectExampleEntity._.ProjectID == projectID ) );
            if ( exampleID != null ) filters.Add( new DbFilterInfo( MisProjectExampleEntity._.ExampleID == exampleID ) );
            // IS_PULLED is the only column this update writes.
            fields.Add( new DbFieldInfo( MisProjectExampleEntity._.IsPulled, isPulled ) );
            // The filters and the expression go to the base Update together, and its result is
            // returned as it is.
            return base.Update( fields, filters, expression );
        }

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
            get { return "MIS_PROJECT_EXAMPLE"; }
        }
        /// <summary>
        /// 所有字段
        /// </summary>
        public override string AllFields
        {
            get
            {
                // This column list is shared with ConvertEntity and ConvertFields; ID is read here
                // as a 64-bit value.
                return @"ID, SYS_ID, EXAMPLE_ID, URL, EXECUTED_TIME, EXECUTED_POINTED, TASK_INFO,
                            INSERT_DATE, INSERT_JOB, IS_PULLED ";
            }
        }
        /// <summary>
        /// 转换为实体
        /// </summary>
        /// <param name="reader">数据读取器</param>
        /// <returns>数据实体</returns>
        protected override MisProjectExampleEntity ConvertEntity(IDataReader reader)
        {
            // EXECUTED_TIME, EXECUTED_POINTED, INSERT_DATE and INSERT_JOB are read as nullable
            // dates, so a database null stays null on the entity.
            MisProjectExampleEntity entity = new MisProjectExampleEntity
            {
                Id = GetValue<System.Int64>(reader, "ID"),
                ProjectID = GetValue<System.Int32>(reader, "SYS_ID"),
                ExampleID = GetValue<System.Int64>(reader, "EXAMPLE_ID"),
                Url = GetValue<System.String>(reader, "URL"),
                ExecutedTime = GetValue<System.DateTime?>(reader, "EXECUTED_TIME"),
                ExecutedPointed = GetValue<System.DateTime?>(reader, "EXECUTED_POINTED"),
                TaskInfo = GetValue<System.String>(reader, "TASK_INFO"),
                InsertDate = GetValue<System.DateTime?>(reader, "INSERT_DATE"),
                InsertJob = GetValue<System.DateTime?>(reader, "INSERT_JOB"),
                IsPulled = GetValue<System.Boolean>(reader, "IS_PULLED")
            };
            return entity;
        }
        /// <summary>
        /// 转换为字段列表
        /// </summary>
        /// <param name="model">数据实体</param>
        /// <returns>字段列表</returns>
        protected override List<DbFieldInfo> ConvertFields(MisProjectExampleEntity model)
        {
            // ID is the only entry given a third argument (true); the other entries are plain
            // column and value pairs.
            List<DbFieldInfo> list = new List<DbFieldInfo>() {
                new DbFieldInfo("ID", model.Id, true ),
                new DbFieldInfo("SYS_ID", model.ProjectID ),
                new DbFieldInfo("EXAMPLE_ID", model.ExampleID ),
                new DbFieldInfo("URL", model.Url ),
                new DbFieldInfo("EXECUTED_TIME", model.ExecutedTime ),
                new DbFieldInfo("EXECUTED_POINTED", model.ExecutedPointed ),
                new DbFieldInfo("TASK_INFO", model.TaskInfo ),
                new DbFieldInfo("INSERT_DATE", model.InsertDate ),
                new DbFieldInfo("INSERT_JOB", model.InsertJob ),
                new DbFieldInfo("IS_PULLED", model.IsPulled )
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
        public new MisProjectExampleDataAccess SetEntity( MisProjectExampleEntity entity )
        {
            // Hides the base method to return this type, so calls can be chained.
            base.SetEntity( entity );
            return this;
        }
        #endregion
    }
}
