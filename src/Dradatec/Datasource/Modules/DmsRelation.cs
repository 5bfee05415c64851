/*
 * Maps one row of the relation table, which links a primary module to a child table, and reads and
 * writes it through the base mapper. The same eleven columns appear in AllFields, ConvertEntity
 * and ConvertFields, and the three must stay in step. Save fills the stored columns from the
 * in-memory helpers ForeignModuleID and fields before inserting or updating. LoadFieldModels goes
 * the other way, parsing the JSON text columns into typed lists that GetRelationDictionary then
 * reads. GetRelationDictionary therefore sees nothing until LoadFieldModels has run.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Util;
using Util.Database;
using Util.EntityMapping;
using Dradatec.Datasource.Common;
using Dradatec.Datasource.Config;

namespace Dradatec.Datasource.Modules
{
    /// <summary>
    /// 插入、修改子表
    /// </summary>
    public class DmsRelation : BaseMapper<DmsRelation>
    {
        /// <summary>
        /// 获取读数据库配置
        /// </summary>
        protected override DbConfig DbReadConfig
        {
            // Reads and writes can use separate connections. Both are fetched from the core
            // configuration on every access.
            get { return CoreConfig.GetDbReadConfig(); }
        }

        /// <summary>
        /// 获取写数据库配置
        /// </summary>
        protected override DbConfig DbWriteConfig
        {
            get { return CoreConfig.GetDbWriteConfig(); }
        }

        /// <summary>
        /// 获取表名
        /// </summary>
        public override string TableName
        {
            get { return DbSchema.DmsRelation; }
        }

        /// <summary>
        /// 获取属性字段: ID， 主键
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// 获取属性字段: ModuleID
        /// </summary>
        public int ModuleID { get; set; }

        /// <summary>
        /// 获取属性字段: 表名
        /// </summary>
        public string TabName { get; set; }

        /// <summary>
        /// 获取属性字段: 标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 获取属性字段: 描述
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// 获取属性字段: 创建时间
        /// </summary>
        public DateTime DatCreate { get; set; }

        /// <summary>
        /// 获取属性字段: 连接类型
        /// </summary>
        public string JoinType { get; set; }

        /// <summary>
        /// 获取属性字段: 列表字段
        /// </summary>
        public string ListFields { get; set; }

        /// <summary>
        /// 获取属性字段: 查询字段
        /// </summary>
        public string SearchFields { get; set; }

        /// <summary>
        /// 获取属性字段: 关联更新
        /// </summary>
        public string RelationUpdate { get; set; }

        /// <summary>
        /// 获取属性字段: 查询关联条件，格式： 父表字段:="子表字段"
        /// </summary>
        public string RelationConditions { get; set; }

        /// <summary>
        /// 获取全部字段
        /// </summary>
        public override string AllFields
        {
            // These names must match the ones used in ConvertEntity and ConvertFields. A new
            // column has to be added in all three places.
            get { return "ID, ModuleID, TabName, Title, Description, DatCreate, JoinType, ListFields, SearchFields, RelationUpdate, RelationConditions"; }
        }

        /// <summary>
        /// 转换成实体
        /// </summary>
        protected override DmsRelation ConvertEntity(System.Data.IDataReader reader)
        {
            // Each column is read by name, so every name read below must be present in the result
            // set.
            var info = Create(reader, true);
            info.ID = reader.ToInt("ID");
            info.ModuleID = reader.ToInt("ModuleID");
            info.TabName = reader.ToString("TabName");
            info.Title = reader.ToString("Title");
            info.Description = reader.ToString("Description");
            info.DatCreate = reader.ToDateTime("DatCreate");
            info.JoinType = reader.ToString("JoinType");
            info.ListFields = reader.ToString("ListFields");
            info.SearchFields = reader.ToString("SearchFields");
            info.RelationUpdate = reader.ToString("RelationUpdate");
            info.RelationConditions = reader.ToString("RelationConditions");
            return info;
        }

        /// <summary>
        /// 转换成字段列表]
        /// </summary>
        protected override List<DbFieldInfo> ConvertFields(DmsRelation model)
        {
            var info = CreateFields();
            info.Add("ID", model.ID);
            info.Add("ModuleID", model.ModuleID);
            info.Add("TabName", model.TabName);
            info.Add("Title", model.Title);
            info.Add("Description", model.Description);
            info.Add("DatCreate", model.DatCreate);
            info.Add("JoinType", model.JoinType);
            info.Add("ListFields", model.ListFields);
            info.Add("SearchFields", model.SearchFields);
            info.Add("RelationUpdate", model.RelationUpdate);
            // RelationConditions is written as whatever text it holds at that moment. Save
            // refreshes it from fields just before Insert or Update.
            info.Add("RelationConditions", model.RelationConditions);
            return info;
        }

        #region 属性字段

        /// <summary>
        /// 主模块(即 ModuleID)
        /// </summary>
        public int PrimaryModuleID { get { return ModuleID; } set { ModuleID = value; } }

        /// <summary>
        /// 从模块(其数据表即 TabName)
        /// </summary>
        public int ForeignModuleID { get; set; }

        /// <summary>
        /// 关联字段
        /// </summary>
        public List<RelationField> fields { get; set; }

        /// <summary>
        /// 保存:从模块的表名与关联字段写入本行,ID 为 0 时插入,否则更新
        /// </summary>
        public void Save()
        {
            // ForeignModuleID is not a column, so the child table is recorded by copying the
            // foreign module's TabName. If no module has that ID, the existing TabName is kept.
            var foreign = new DmsModule().GetModelByID(ForeignModuleID);
            if (foreign != null) TabName = foreign.TabName;
            // fields is also held only in memory and is stored as JSON text. For example, a single
            // equality pair becomes a one-element JSON array. A null fields leaves the previous
            // conditions untouched.
            if (fields != null) RelationConditions = JsonConvert.SerializeObject(fields);
            // Only an unset date is stamped, so an update keeps the original creation time as long
            // as the loaded value was carried over.
            if (DatCreate == default(DateTime)) DatCreate = DateTime.Now;
            // ID 0 marks a row that has not been stored yet. Any other value updates the existing
            // row.
            if (ID == 0) Insert(); else Update();
        }


        /// <summary>
        /// 加载属性模型
        /// </summary>
        public void LoadFieldModels()
        {
            // Each JSON column becomes a typed object. An empty column yields an empty model or
            // list instead of null, so callers can iterate without null checks.
            RelationUpdateModel = RelationUpdate.IsEmpty() ? new RelationUpdateModel() : RelationUpdate.ToObject<RelationUpdateModel>();
            ListFieldsList = ListFields.IsEmpty() ? new List<SubField>() : ListFields.ToObject<List<SubField>>();
            SearchFieldsList = SearchFields.IsEmpty() ? new List<CompareField>() : SearchFields.ToObject<List<CompareField>>();
            // This reads the same JSON that Save writes from fields, so conditions round-trip into
            // RelationConditionList.
            RelationConditionList = RelationConditions.IsEmpty() ? new List<RelationField>() : RelationConditions.ToObject<List<RelationField>>();
        }

        /// <summary>
        /// 获取属性字段: 更新字段表达式
        /// </summary>
        public RelationUpdateModel RelationUpdateModel { get; set; }

        /// <summary>
        /// 获取属性字段: 列表字段表达式
        /// </summary>
        public List<SubField> ListFieldsList { get; set; }

        /// <summary>
        /// 获取属性字段: 搜索字段表达式
        /// </summary>
        public List<CompareField> SearchFieldsList { get; set; }

        /// <summary>
        /// 获取属性字段: 关联字段表达式
        /// </summary>
        public List<RelationField> RelationConditionList { get; set; }

        /// <summary>
        /// Builds a map from parent column to child column using only the equality conditions. For
        /// example, the conditions ID = OrderID and Price &gt; Amount give a map holding only ID
        /// mapped to OrderID.
        /// </summary>
        public Dictionary<string, string> GetRelationDictionary()
        {
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            // The list stays null until LoadFieldModels runs; in that case an empty map is
            // returned.
            if (RelationConditionList != null)
                RelationConditionList.ForEach(f =>
                {
                    // Other comparison types are skipped. Two equality conditions on the same
                    // parent field make Dictionary.Add throw ArgumentException.
                    if (f.CompareType == "=")
                        dictionary.Add(f.ParentField, f.ChildField);
                });
            return dictionary;
        }
        #endregion
    }
}
