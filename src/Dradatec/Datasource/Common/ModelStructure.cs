using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Data;
using Dradatec.Datasource.Modules;

namespace Dradatec.Datasource.Common
{
    /// <summary>
    /// SubList 子表
    /// </summary>
    public class BaseField
    {
        /// <summary>
        /// 表名
        /// </summary>
        public string Field { get; set; }

        /// <summary>
        /// 列名
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 列宽
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Width { get; set; }

        /// <summary>
        /// 自定义样式
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Style { get; set; }

        /// <summary>
        /// 自定义模板
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Templet { get; set; }
    }

    /// <summary>
    /// 附属表格。
    /// </summary>
    public class SubField : BaseField
    {
        /// <summary>
        /// 简单别名
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string AsName { get; set; }
    }

    /// <summary>
    /// 比较列表格。
    /// </summary>
    public class CompareField : BaseField
    {
        /// <summary>
        /// 比较类型
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string CompareType { get; set; }

        /// <summary>
        /// 连接类型
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string WhereType { get; set; }
    }

    /// <summary>
    /// 关联列表格
    /// </summary>
    public class RelationField
    {
        /// <summary>
        /// 附属表关联键值
        /// </summary>
        public string RelevanceField { get; set; }

        /// <summary>
        /// 主表的键值
        /// </summary>
        public string PrimaryField { get; set; }

        /// <summary>
        /// 比较类型、父表字段、子表字段(格式: 父表字段:=子表字段)
        /// </summary>
        public string CompareType { get; set; }
        public string ParentField { get; set; }
        public string ChildField { get; set; }

        /// <summary>
        /// 从模块的键值、比较与连接方式、两方的值
        /// </summary>
        public string ForeignField { get; set; }
        public CompareOptionEnum DataOption { get; set; }
        public LogicOptionEnum KeyOption { get; set; }
        public string PrimaryValue { get; set; }
        public string ForeignValue { get; set; }

        /// <summary>
        /// 排序号、两方的关联更新及交换用字段
        /// </summary>
        public int CompareOption { get; set; }
        public ActionOptionEnum ActionOptionOne { get; set; }
        public ActionOptionEnum ActionOptionTwo { get; set; }
        public string UpdateFieldOne { get; set; }
        public string UpdateFieldTwo { get; set; }
        public string AttachField { get; set; }
    }

    /// <summary>
    /// 关联表更新表格。
    /// </summary>
    public class RelationUpdateModel : RelationField
    {
        /// <summary>
        /// 修改关键文本字段。
        /// </summary>
        public string RelevanceTextField { get; set; }

        /// <summary>
        /// 两方的更新字段与动作
        /// </summary>
        public string updateFieldOne { get; set; }
        public string updateFieldTwo { get; set; }
        public ActionOptionEnum updateOptionOne { get; set; }
        public ActionOptionEnum updateOptionTwo { get; set; }
    }

    /// <summary>
    /// 插入关联表模式。
    /// </summary>
    public class InsertRelationModel
    {
        /// <summary>
        /// 关联表名字。
        /// </summary>
        public string RelevanceTabName { get; set; }

        /// <summary>
        /// 插入字段列表。
        /// </summary>
        public List<RelationField> InsertFieldList { get; set; }
    }

    /// <summary>
    /// 更新关联表模式。
    /// </summary>
    public class UpdateRelationModel
    {
        /// <summary>
        /// 关联表名字。
        /// </summary>
        public string RelevanceTabName { get; set; }
        /// <summary>
        /// 更新字段列表。
        /// </summary>
        public List<RelationField> UpdateFieldList { get; set; }

        /// <summary>
        /// 更新条件列表。
        /// </summary>
        public List<RelationField> UpdateWhereList { get; set; }
    }

    /// <summary>
    /// 删除关联表模式。
    /// </summary>
    public class DeleteRelationModel
    {
        /// <summary>
        /// 关联表名字。
        /// </summary>
        public string RelevanceTabName { get; set; }

        /// <summary>
        /// 删除条件列表。
        /// </summary>
        public List<RelationField> DeleteWhereList { get; set; }
    }

    /// <summary>
    /// 系统表格。
    /// </summary>
    /// <remarks>
    /// JSON 序列字段。
    /// </remarks>
    public class SystemField
    {
        /// <summary>
        /// 字段名
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 属性名
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// 属性长度
        /// </summary>
        public int Length { get; set; }

        /// <summary>
        /// 是自增列
        /// </summary>
        public bool IsIdentity { get; set; }
    }

    /// <summary>
    /// 数据库回传表格
    /// </summary>
    public class ReturnTable
    {
        /// <summary>
        /// 记录的总条数。用于前端分页显示，根据点击页码不同向后台申请适当条数记录。
        /// </summary>
        public int? RecordCount { get; set; }

        /// <summary>
        /// 目标表格
        /// </summary>
        /// <remarks>
        /// 由于不需要 XML 序列化能力，所以能用 DataTable 类型。
        /// </remarks>
        public DataTable DataTable { get; set; }
    }
}
