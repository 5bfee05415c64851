/*
 * Maps scheduled tasks onto mis_Task on the Information connection, with explicit per-column
 * reading and writing. Type and Status are enums, read directly from their columns and written
 * back as int casts. The stored numbers are therefore tied to the member order of the enums below.
 */
using System.Collections.Generic;
using System.Data;
using Util.Database;

namespace Dradatec.Information.Entitys
{
    /// <summary>
    /// 定时任务:类型、执行内容(Value)、执行时间表达式(Express)与状态
    /// </summary>
    public class MisTaskEntity : InformationMapper<MisTaskEntity>
    {
        public override string TableName { get { return "mis_Task"; } }

        public int ID { get; set; }

        public string Name { get; set; }

        public MisTaskType Type { get; set; }

        public string Value { get; set; }

        public string Express { get; set; }

        public MisTaskStatus Status { get; set; }

        public int OrderID { get; set; }

        public string Remark { get; set; }

        public override string AllFields { get { return "ID,Name,Type,Value,Express,Status,OrderID,Remark"; } }

        protected override MisTaskEntity ConvertEntity( IDataReader reader )
        {
            return new MisTaskEntity { ID = reader.GetValue<int>( "ID" ), Name = reader.GetValue<string>( "Name" ), Type = reader.GetValue<MisTaskType>( "Type" ), Value = reader.GetValue<string>( "Value" ), Express = reader.GetValue<string>( "Express" ), Status = reader.GetValue<MisTaskStatus>( "Status" ), OrderID = reader.GetValue<int>( "OrderID" ), Remark = reader.GetValue<string>( "Remark" ) };
        }

        protected override List<DbFieldInfo> ConvertFields( MisTaskEntity model )
        {
            // ID is not written, and Type and Status are cast to int. For example, a task with
            // Type Procedure and Status Running is written with 1 and 1.
            return new DbFieldBuilder().Add( "Name", model.Name ).Add( "Type", (int)model.Type ).Add( "Value", model.Value ).Add( "Express", model.Express ).Add( "Status", (int)model.Status ).Add( "OrderID", model.OrderID ).Add( "Remark", model.Remark ).Fields;
        }
    }

    /// <summary>
    /// 定时任务的类型:调用地址或执行存储过程
    /// </summary>
    public enum MisTaskType
    {
        /// <summary>
        /// Url is 0 and Procedure is 1.
        /// </summary>
        Url,
        Procedure
    }

    /// <summary>
    /// 定时任务的状态
    /// </summary>
    public enum MisTaskStatus
    {
        /// <summary>
        /// Stopped is 0, Running is 1 and Faulted is 2; reordering these members changes what
        /// existing rows mean.
        /// </summary>
        Stopped,
        Running,
        Faulted
    }
}
