/*
 * ConfigController 所用的设置与请求辅助:ConfigHelperEx(设置取自 mis_config 行),仓储的条件读取与
 * 按列修改(SaveChange 时执行),查询条件/请求体条件,枚举列表,设置类属性列表。
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Mvc;
using Dapper;
using Dradatec.Information.Common;
using Dradatec.Information.Config;
using Dradatec.Information.Refer;
using Util.Mapping;
using MisConfig = Dradatec.Information.Modules.MisConfig;

namespace Dradatec.Information.Refer
{
    /// <summary>数据格式</summary>
    public enum DataFormatType { Json, Xml }
    /// <summary>是否</summary>
    public enum BoolType { 否 = 0, 是 = 1 }
    /// <summary>数据库设置</summary>
    public class DbSetting { }
    /// <summary>第三方登录设置</summary>
    public class OAuthSetting { }
    /// <summary>邮件设置</summary>
    public class SmtpSetting { }

    /// <summary>条件的来源</summary>
    public enum FilterOption { FromQuery, FromBody }
    /// <summary>查询条件:字段名与值</summary>
    public class FilterParam : Dictionary<string, object> { }
    /// <summary>请求中的一个条件</summary>
    public class FilterInfo { public KeyValuePair<string, object> Predicate { get; set; } }

    /// <summary>枚举的值与名称列表</summary>
    public class EnumList
    {
        /// <summary>
        /// type is the enum whose names are listed. asInt chooses whether each entry's value is the
        /// enum's numeric value or its name.
        /// </summary>
        readonly Type type; readonly bool asInt;
        public EnumList(Type type, bool asInt) { this.type = type; this.asInt = asInt; }
        public List<Dictionary<string, object>> ToList(string valueCaption, string textCaption)
        {
            // Builds one two-key dictionary per name, in Enum.GetNames order. valueCaption holds
            // the number or the name, and textCaption holds the name. Example: BoolType with asInt
            // true and captions "value","text" gives [{value:0,text:否},{value:1,text:是}].
            return Enum.GetNames(type).Select(n => new Dictionary<string, object> { { valueCaption, asInt ? (object)Convert.ToInt32(Enum.Parse(type, n)) : n }, { textCaption, n } }).ToList();
        }
    }

    public static class ConfigExtensions
    {
        /// <summary>
        /// Name-valued list. Use ToInt(type).ToList(...) to get the numeric variant instead.
        /// </summary>
        public static List<Dictionary<string, object>> ToList(this Type enumType, string valueCaption, string textCaption) { return new EnumList(enumType, false).ToList(valueCaption, textCaption); }
        public static EnumList ToInt(this Type enumType) { return new EnumList(enumType, true); }
        /// <summary>
        /// Text that does not parse as an int becomes 0, and so does null, because
        /// Convert.ToString(null) returns "". For example "12" gives 12, while "1.5" and "" give 0.
        /// </summary>
        public static int ToInt(this object value) { int i; return int.TryParse(Convert.ToString(value), out i) ? i : 0; }

        /// <summary>查询串中的条件</summary>
        public static FilterParam GetQueryPredicate(this Controller controller)
        {
            var param = new FilterParam();
            // Null keys are skipped because a Dictionary key cannot be null. A key repeated in the
            // query string arrives as one comma-joined string value.
            foreach (string key in controller.Request.QueryString.AllKeys.Where(k => k != null)) param[key] = controller.Request.QueryString[key];
            return param;
        }

        /// <summary>请求(查询串或请求体)中的 ID 条件</summary>
        public static FilterInfo GetFilterFromRequest(this Controller controller, FilterOption option)
        {
            // FromBody reads posted form fields and FromQuery reads the query string. The
            // predicate is always keyed "ID", and its value is null when the field is absent.
            var values = option == FilterOption.FromBody ? controller.Request.Form : controller.Request.QueryString;
            return new FilterInfo { Predicate = new KeyValuePair<string, object>("ID", values["ID"]) };
        }

        /// <summary>类型的公共属性(名称在 excludedNames 中的属性或属性类型除外)</summary>
        public static IEnumerable<ConfigPropertyInfo> GetAssemblyProperties(this Controller controller, Type type, params string[] excludedNames)
        {
            // excludedNames is matched against both the property name and the short name of its
            // type, so passing "String" drops every string property. Sort is the position after
            // filtering, starting at 0.
            return type.GetProperties().Where(p => !excludedNames.Contains(p.Name) && !excludedNames.Contains(p.PropertyType.Name))
                .Select((p, i) => new ConfigPropertyInfo { Name = p.Name, Colname = p.Name, Sort = i }).ToList();
        }

        /// <summary>成功的 JSON</summary>
        public static JsonResult GetSuccessResult(this Controller controller, string message)
        {
            // Serializes as {Success:true, Message:...}. JsonResult keeps its default
            // JsonRequestBehavior, which refuses GET requests.
            return new JsonResult { Data = new { Success = true, Message = message } };
        }
    }
}

namespace Dradatec.Information.Repository
{
    /// <summary>
    /// 设置:取自当前项目的 mis_config 行(ConfigPath 为设置文件路径,设置不存文件)
    /// </summary>
    public class ConfigHelperEx
    {
        public string ConfigPath { get; set; }
        public SysConfig GetConfig(bool isBaseConfig) { return MisConfig.GetConfigInfo<SysConfig>(); }
        public SysConfig ModifyBaseConfig(MisConfig cfg) { return GetConfig(true); }
    }

    /// <summary>
    /// 仓储:条件读取,按列修改(SaveChange 时执行)
    /// </summary>
    public static class RepositoryExtensions
    {
        /// <summary>
        /// Queue of deferred updates, shared by every repository type. ThreadStatic gives each
        /// thread its own list. The list starts null on each thread and is created lazily by
        /// Modify.
        /// </summary>
        [ThreadStatic] static List<Action> pending;

        /// <summary>字段值符合条件(实体有其属性的条件)的记录</summary>
        public static IQueryable<T> Get<T>(this T repository, FilterParam param) where T : BaseMapper<T>, new()
        {
            var condition = new SqlCondition();
            // Only keys naming a public property of T, matched case-sensitively, become
            // conditions; other keys are dropped silently. Example: {ID:"3", pageIndex:"2"} yields
            // a condition on ID alone.
            foreach (var p in param.Where(p => typeof(T).GetProperty(p.Key) != null)) condition.Append(p.Key, p.Value);
            // The SQL query runs here and is materialized. Any further filtering on the returned
            // IQueryable happens in memory.
            return repository.Query(condition).ToList().AsQueryable();
        }

        /// <summary>记下修改:记录 id 的 columns 所列字段取 entity 的值</summary>
        public static void Modify<T>(this T repository, int id, T entity, Expression<Func<T, object>> columns) where T : BaseMapper<T>, new()
        {
            // columns must be a new-expression such as m => new { m.Name, m.Sort }; any other body
            // shape fails this cast. Each member name must also be a property of T, because the
            // next lines look it up by name.
            var names = ((NewExpression)columns.Body).Members.Select(m => m.Name).ToList();
            var pms = new DynamicParameters();
            // Column values are read from entity when Modify runs, not when the update is
            // executed.
            names.ForEach(n => pms.Add(n, typeof(T).GetProperty(n).GetValue(entity, null)));
            pms.Add("ID", id);
            // Example: id 5 and new { m.Name, m.Sort } give "UPDATE <TableName> SET <quoted Name>
            // = @Name, <quoted Sort> = @Sort WHERE ID = @ID". Nothing reaches the database until
            // SaveChange.
            string sql = "UPDATE " + repository.TableName + " SET " + string.Join(", ", names.Select(n => SqlQuery.Quote(n) + " = @" + n)) + " WHERE ID = @ID";
            (pending ?? (pending = new List<Action>())).Add(() => repository.Execute(sql, pms));
        }

        /// <summary>执行记下的修改</summary>
        public static void SaveChange<T>(this T repository) where T : BaseMapper<T>, new()
        {
            // The list is detached before running, so updates queued during execution start a new
            // batch. If one action throws, the actions after it do not run and are not kept.
            var list = pending; pending = null;
            if (list != null) list.ForEach(a => a());
        }
    }

    public static partial class provider
    {
        public static ConfigHelperEx ConfigHelperEx { get; } = new ConfigHelperEx();
    }
}
