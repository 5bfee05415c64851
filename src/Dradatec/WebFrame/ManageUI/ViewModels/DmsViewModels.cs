/*
 * View models and helpers for module management. DmsDataModel resolves a module from ModuleID,
 * reads or writes one data row through DataHelper and DataController, and writes or reads rows as
 * comma-separated text. DmsModulePageData filters ModuleItem lists with groups of reflection-based
 * conditions. DmsRightsQuery assembles the user-rights SQL from the pieces held in
 * DmsRightsPageData. Each Rows method depends on state set beforehand: module, Store or Count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Text;
using System.Web;
using Dapper;
using Dradatec.Datasource.Common;
using Dradatec.Datasource.Database;
using Dradatec.Datasource.Modules;
using Dradatec.WebFrame.ManageUI.Controllers;

namespace Dradatec.WebFrame.ManageUI.ViewModels
{
    /// <summary>
    /// 模型管理列表
    /// </summary>
    public class DmsModuleModel
    {
        public List<DmsModule> List { get; set; }
    }

    /// <summary>
    /// 列表的排序与分页键
    /// </summary>
    public class DmsPageData
    {
        public string Order { get; private set; }
        public string SessionKey { get; set; }
        public int PageSize { get; set; } = 20;
        public void OrderBy(string orderBy) { Order = orderBy; }
    }

    /// <summary>
    /// 一条数据的系统字段
    /// </summary>
    public class DmsSystemFields
    {
        public string AttachmentID { get; set; }
        /// <summary>数据主键值</summary>
        public string ID { get; set; }
    }

    /// <summary>
    /// 模块数据:列表、一条数据及其表单值
    /// </summary>
    public class DmsDataModel
    {
        [Range(1, int.MaxValue, ErrorMessage = "请选择模块")]
        public int ModuleID { get; set; }
        public FieldController fieldController { get; set; } = new FieldController();
        public ModuleItem module { get; set; }
        public DmsPageData pageData { get; } = new DmsPageData();
        public DmsSystemFields SystemFields { get; set; } = new DmsSystemFields();
        /// <summary>当前数据(Update)</summary>
        public Dictionary<string, object> Data { get; set; }
        /// <summary>导出方式</summary>
        public int ExportType { get; private set; }

        /// <summary>
        /// Save, Update and OnlyByKey load the module through here on every call, so an unknown
        /// ModuleID throws before any row is touched.
        /// </summary>
        DmsModule Module()
        {
            var m = new DmsModule().GetModelByID(ModuleID);
            if (m == null) throw new ArgumentException("模块不存在");
            return m;
        }

        /// <summary>列表的行</summary>
        public List<Dictionary<string, object>> Rows()
        {
            return DataController.Instance.Rows(module.Module, pageData.Order);
        }

        /// <summary>表单中数据表各列的值(自增列除外)</summary>
        Dictionary<string, object> Values(DmsModule m, System.Collections.Specialized.NameValueCollection form)
        {
            // Maps column names to typed values using the table's cached column list. Identity
            // columns are skipped, columns absent from the form are left out rather than set to
            // null, and each string is converted by its SQL type.
            var values = new Dictionary<string, object>();
            foreach (var f in DataHelper.GetCacheSystemFieldList(m.TabName).Where(f => !f.IsIdentity && form[f.Name] != null))
                values[f.Name] = DataHelper.ConvertToObjectBySqlType(f.Type, form[f.Name]);
            return values;
        }

        public void Save()
        {
            var m = Module();
            // Reads the unvalidated form, so markup is stored as posted; a false insert result
            // becomes an exception.
            if (!DataHelper.Insert(m, Values(m, HttpContext.Current.Request.Unvalidated.Form)))
                throw new InvalidOperationException("添加数据失败");
        }

        public void OnlyByKey(int moduleID, string dataKey)
        {
            ModuleID = moduleID;
            module = new ModuleItem { Module = Module() };
            SystemFields.ID = dataKey;
            // Takes the first row whose primary key column equals dataKey; if there is none it
            // throws, so Data is never null afterwards.
            Data = DataController.Instance.Rows(module.Module, null, module.Module.PrimaryKey, dataKey).FirstOrDefault();
            if (Data == null) throw new ArgumentException("数据不存在");
        }

        public void Update()
        {
            var m = Module();
            var values = Values(m, HttpContext.Current.Request.Unvalidated.Form);
            // The key value comes from SystemFields.ID and replaces any posted value for that
            // column, so SystemFields.ID alone picks the row being updated.
            values[m.PrimaryKey] = SystemFields.ID;
            if (!DataHelper.Update(m, values))
                throw new InvalidOperationException("数据不存在");
        }

        public void ExportSql(int type) { ExportType = type; }

        /// <summary>导出的文本:首行为列名,逗号分隔,含逗号、引号或换行的值加引号</summary>
        public string ExportText()
        {
            var sb = new StringBuilder();
            // One field-name list drives the header and every row, so cells line up; every line
            // ends in CRLF.
            var fields = module.AllFields.Select(f => f.FieldName).ToList();
            sb.Append(string.Join(",", fields)).Append("\r\n");
            // Dates are written as yyyy-MM-dd HH:mm:ss and null as an empty cell; a row missing a
            // listed column throws on the lookup.
            foreach (var row in Rows())
                sb.Append(string.Join(",", fields.Select(f => Csv(row[f] is DateTime ? ((DateTime)row[f]).ToString("yyyy-MM-dd HH:mm:ss") : Convert.ToString(row[f]))))).Append("\r\n");
            return sb.ToString();
        }

        static string Csv(string v)
        {
            // Only values with a comma, quote, CR or LF are wrapped in quotes, with inner quotes
            // doubled: 5,"A" becomes "5,""A""".
            return v.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0 ? v : "\"" + v.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>读取导出格式的文本:各行为值的列表</summary>
        public static List<List<string>> ParseText(string text)
        {
            var rows = new List<List<string>>();
            var row = new List<string>();
            var cell = new StringBuilder();
            bool quoted = false;
            // Outside quotes, a comma ends a cell, LF ends a row and CR is dropped, so CRLF and LF
            // lines read alike; inside quotes all three are kept as text. For example, a,"b,c"
            // then CRLF then 1,2 gives [a, b,c] and [1,2].
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (quoted)
                {
                    // A doubled quote adds one literal quote and skips its twin; a single quote
                    // ends the quoted part.
                    if (c != '"') cell.Append(c);
                    else if (i + 1 < text.Length && text[i + 1] == '"') { cell.Append('"'); i++; }
                    else quoted = false;
                }
                else if (c == '"') quoted = true;
                else if (c == ',') { row.Add(cell.ToString()); cell.Clear(); }
                else if (c == '\n') { row.Add(cell.ToString()); cell.Clear(); rows.Add(row); row = new List<string>(); }
                else if (c != '\r') cell.Append(c);
            }
            // Text after the last LF forms a final row; text ending in a line break leaves nothing
            // pending, so no empty row is added.
            if (cell.Length > 0 || row.Count > 0) { row.Add(cell.ToString()); rows.Add(row); }
            return rows;
        }
    }

    /// <summary>
    /// 模块列表的条件组:组内各条件以 Condition 连接,组间为 AND
    /// </summary>
    public class DmsWhereKeys
    {
        public DmsWhereKeyList Keys { get; } = new DmsWhereKeyList();
        public WhereSqlClauseBuilder.LinkOptionEnum Condition { get; set; }
        public bool Match(ModuleItem m)
        {
            // Or needs any condition to hold and other values need all, so an empty group fails
            // under Or and passes otherwise.
            return Condition == WhereSqlClauseBuilder.LinkOptionEnum.Or ? Keys.Any(k => k(m)) : Keys.All(k => k(m));
        }
    }

    /// <summary>
    /// 条件列表(运算:IN 为逗号列表,LIKE 为包含,其它为相等)
    /// </summary>
    public class DmsWhereKeyList : List<Func<ModuleItem, bool>>
    {
        public void Add(string column, string value, string op)
        {
            // The property is found once here; an unknown column leaves p null, and the predicate
            // then throws when run, not when added.
            var p = typeof(ModuleItem).GetProperty(column);
            Add(m =>
            {
                var s = Convert.ToString(p.GetValue(m, null));
                // Compares the property's string form case-sensitively. IN needs an exact element
                // of the comma list ("1,2,3" matches 2 but not 23), LIKE is a substring test, and
                // anything else is equality.
                return op == "IN" ? value.Split(',').Contains(s) : op == "LIKE" ? s.Contains(value) : s == value;
            });
        }
    }

    /// <summary>
    /// 模块列表的条件、排序与分页
    /// </summary>
    public class DmsModulePageData : DmsPageData
    {
        /// <summary>
        /// Each AddWhereKeys call opens a new group, and Rows needs every group to match, so groups
        /// combine with AND.
        /// </summary>
        readonly List<DmsWhereKeys> groups = new List<DmsWhereKeys>();
        /// <summary>
        /// The caller sets this before Rows; it receives the combined predicate and returns the
        /// matching items.
        /// </summary>
        public Func<Func<ModuleItem, bool>, List<ModuleItem>> Store { get; set; }

        public DmsWhereKeys AddWhereKeys()
        {
            var keys = new DmsWhereKeys();
            groups.Add(keys);
            return keys;
        }

        public void AddWhereKeys(string column, string value, string op) { AddWhereKeys().Keys.Add(column, value, op); }

        public void AddWhereKeys(string column, List<int> values) { AddWhereKeys().Keys.Add(column, string.Join(",", values), "IN"); }

        public List<ModuleItem> Rows()
        {
            // Sorts by the property named in Order, or ID when none was set, and keeps the first
            // PageSize items; with no groups every item passes.
            var p = typeof(ModuleItem).GetProperty(Order ?? "ID");
            return Store(m => groups.All(g => g.Match(m))).OrderBy(m => p.GetValue(m, null)).Take(PageSize).ToList();
        }
    }

    /// <summary>
    /// 关系管理
    /// </summary>
    public class DmsRelationModel
    {
        public int primaryModuleID { get; set; }
        public string SearchText { get; set; }
        public int forType { get; set; }
        public DmsModulePageData pageData { get; } = new DmsModulePageData();
        public ModuleItem primaryModule { get; set; }
        public List<ItemTypeEnum> AllowRelationOption { get; set; }
        public int type { get; set; }
        public ModuleItem moduleOne { get; set; }
        public ModuleItem moduleTwo { get; set; }
        public int primaryColumn { get; set; }
        public int foreignColumn { get; set; }
        public List<RelationUpdateModel> updateFields { get; set; }
        public List<RelationField> fields { get; set; }
        public RelationInfo info { get; set; }
        /// <summary>主模块的关系</summary>
        public List<DmsRelation> Relations()
        {
            return new DmsRelationBll().Search(m => m.PrimaryModuleID == primaryModuleID || m.ForeignModuleID == primaryModuleID);
        }
    }

    /// <summary>
    /// 授权列表的查询(数据权限表 o 连接用户 u)
    /// </summary>
    public class DmsRightsQuery
    {
        readonly DmsRightsPageData page;
        string select;
        public DmsRightsQuery(DmsRightsPageData page) { this.page = page; select = page.SelectClause; }
        public DmsRightsQuery SelectClause(string selectClause) { select = selectClause; return this; }

        public List<Dictionary<string, object>> Rows(bool paged)
        {
            // Only ModuleID and UserIDs are parameters, with Dapper expanding the list for IN. The
            // select list, Join and OrderBy go in as SQL text, and the aliases o and u must come
            // from Join. ORDER BY and LIMIT are added only when paged.
            var pms = new DynamicParameters(new { page.ModuleID, page.UserIDs });
            return DataController.Instance.Read("SELECT " + select + " FROM " + DbSchema.DmsUserRights + " " + page.Join + " WHERE o.ModuleID = @ModuleID"
                + (page.UserIDs == null ? "" : " AND u.ID IN @UserIDs") + (paged ? " ORDER BY " + page.OrderBy + " LIMIT " + page.PageSize : ""), pms);
        }

        /// <summary>
        /// Takes the first column of the first unpaged row as T, for scalar selects such as a
        /// count; an empty result throws.
        /// </summary>
        public T Select<T>() { return (T)Convert.ChangeType(Rows(false)[0].Values.First(), typeof(T)); }
    }

    /// <summary>
    /// 授权列表的连接、字段、排序与分页
    /// </summary>
    public class DmsRightsPageData
    {
        public int ModuleID { get; set; }
        public List<int> UserIDs { get; private set; }
        public string Join { get; set; }
        public string SelectClause { get; set; }
        public string OrderBy { get; set; }
        public int PageSize { get; set; } = 20;
        public string SessionKey { get; set; }
        public Func<DmsRightsQuery, int> Count { get; set; }
        public bool IsClear { get; private set; }
        public void Clear() { IsClear = true; }
        public void SearchJson(List<int> userIDs) { UserIDs = userIDs; }
        /// <summary>
        /// After Clear, Rows gives an empty list and RecordCount gives 0, with no query run.
        /// </summary>
        public List<Dictionary<string, object>> Rows() { return IsClear ? new List<Dictionary<string, object>>() : new DmsRightsQuery(this).Rows(true); }
        public int RecordCount() { return IsClear ? 0 : Count(new DmsRightsQuery(this)); }
    }

    /// <summary>
    /// 用户数据权限
    /// </summary>
    public class DmsUserRightsModel
    {
        int moduleID;
        /// <summary>
        /// Setting ModuleID also sets pageData.ModuleID, so the rights query filters by the same
        /// module.
        /// </summary>
        public int ModuleID { get { return moduleID; } set { moduleID = value; pageData.ModuleID = value; } }
        public ModuleItem module { get; set; }
        public string SearchText { get; set; }
        public DmsRightsPageData pageData { get; } = new DmsRightsPageData();
        public List<int> moduleIDList { get; set; }
        public int userID { get; set; }
        public MisUserItem user { get; set; }
        public List<DmsUserRights> rights { get; set; }
    }
}
