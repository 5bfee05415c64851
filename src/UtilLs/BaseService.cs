/*
 * Provides generic data access in which each entity type maps to a table named after its
 * lowercased class name. Reads load the whole table ordered by Id and filter in memory with the
 * compiled predicate. They drop rows whose TimeDeleted property is set. Single lookups, paging,
 * upsert and soft delete all build on that read. Add and Update write through INSERT and UPDATE
 * statements whose parameters come from the entity's own properties.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Web.Hosting;
using Dapper;
using Util.Database;

namespace UtilLs
{
    /// <summary>
    /// 通用数据服务:实体 T 对应小写类名的表(主键 Id);有 TimeDeleted 的实体按逻辑删除,查询不含已删除记录
    /// </summary>
    public class BaseService
    {
        /// <summary>
        /// One configuration, built from the name "Information", is shared by all calls; each
        /// method opens and disposes its own DbExecutor with it.
        /// </summary>
        static readonly DbConfig Config = new DbConfig("Information");

        /// <summary>
        /// A class UserInfo, for example, maps to table userinfo.
        /// </summary>
        static string Table<T>() { return typeof(T).Name.ToLowerInvariant(); }

        static List<PropertyInfo> Columns<T>()
        {
            // Includes writable properties of value types (nullable ones too) or string, excluding
            // Id. The same list and order build both the column names and the parameter names, so
            // they line up.
            return typeof(T).GetProperties().Where(p => p.CanWrite && p.Name != "Id" && (p.PropertyType.IsValueType || p.PropertyType == typeof(string))).ToList();
        }

        static PropertyInfo Key<T>() { return typeof(T).GetProperty("Id"); }

        /// <summary>
        /// 按条件查询(按 Id 排序)
        /// </summary>
        public IEnumerable<T> GetModelByComparables<T>(Expression<Func<T, bool>> where)
        {
            var list = new List<T>();
            using (var db = new DbExecutor(Config))
            using (var reader = db.ExecuteReader("SELECT * FROM " + Table<T>() + " ORDER BY Id"))
            {
                // Dapper's row parser maps each row's columns to T's properties by name.
                var parse = reader.GetRowParser<T>();
                while (reader.Read()) list.Add(parse(reader));
            }
            var deleted = typeof(T).GetProperty("TimeDeleted");
            // Rows are filtered after the whole table is read. For types without a TimeDeleted
            // property every matching row is kept; otherwise only rows where it is null are kept.
            return list.Where(where.Compile()).Where(m => deleted == null || deleted.GetValue(m, null) == null).ToList();
        }

        /// <summary>
        /// 按条件取第一条(按 Id 排序),不存在为 null
        /// </summary>
        public T GetModelOrderBy<T>(Expression<Func<T, bool>> where) where T : class
        {
            // The list is in Id order, so this returns the match with the lowest Id.
            return GetModelByComparables(where).FirstOrDefault();
        }

        /// <summary>
        /// 按条件取第一条,不存在为 null
        /// </summary>
        public T GetModelByComparable<T>(Expression<Func<T, bool>> where) where T : class
        {
            return GetModelOrderBy(where);
        }

        /// <summary>
        /// 分页查询:page 从 1 起,isDesc 为按 Id 倒序
        /// </summary>
        public List<T> GetModelListByComparable<T>(Expression<Func<T, bool>> where, int page, int pageSize, bool isDesc, int sumCount)
        {
            var list = GetModelByComparables(where);
            // Reversing the ascending list gives descending Id order before the page is cut.
            if (isDesc) list = list.Reverse();
            // A page below 1 is treated as 1; page 2 at size 10 skips 10 rows and takes the next
            // 10.
            return list.Skip((Math.Max(page, 1) - 1) * pageSize).Take(pageSize).ToList();
        }

        /// <summary>
        /// 添加,返回带新 Id 的实体
        /// </summary>
        public T Add<T>(T model)
        {
            var cols = Columns<T>();
            using (var db = new DbExecutor(Config))
            {
                // Every public property of the model becomes a parameter of the same name,
                // matching the @ names built from Columns.
                db.Params = new DynamicParameters(model);
                // The INSERT and SELECT LAST_INSERT_ID() run as one batch, so the scalar result is
                // the generated key, which is then written into Id.
                object id = db.ExecuteScalar("INSERT INTO " + Table<T>() + " (" + string.Join(",", cols.Select(c => "`" + c.Name + "`")) + ") VALUES ("
                    + string.Join(",", cols.Select(c => "@" + c.Name)) + "); SELECT LAST_INSERT_ID()");
                Key<T>().SetValue(model, Convert.ToInt32(id), null);
            }
            return model;
        }

        /// <summary>
        /// 按 Id 更新全部字段,记录不存在为 null
        /// </summary>
        public T Update<T>(T model) where T : class
        {
            using (var db = new DbExecutor(Config))
            {
                db.Params = new DynamicParameters(model);
                // Every column from Columns is overwritten, including ones the caller left at
                // defaults. Zero affected rows, meaning no row with that Id, returns null.
                return db.ExecuteSql("UPDATE " + Table<T>() + " SET " + string.Join(",", Columns<T>().Select(c => "`" + c.Name + "` = @" + c.Name)) + " WHERE Id = @Id") > 0 ? model : null;
            }
        }

        /// <summary>
        /// 有符合 preCheckExist 的记录时按其 Id 更新,否则用 actionAdd 添加
        /// </summary>
        public T SV_A_Update<T>(T entity, Func<T, T> actionAdd = null, Expression<Func<T, bool>> preCheckExist = null) where T : class
        {
            // Without a predicate nothing is looked up and the entity counts as new. With no
            // actionAdd as well, the entity is returned unchanged and nothing is written.
            T exist = preCheckExist == null ? null : GetModelOrderBy(preCheckExist);
            if (exist == null)
                return actionAdd == null ? entity : actionAdd(entity);
            // The existing record's Id is copied onto the entity so that Update targets that row.
            Key<T>().SetValue(entity, Key<T>().GetValue(exist, null), null);
            return Update(entity);
        }

        /// <summary>
        /// 逗号分隔的 Id 串转为 Id 列表
        /// </summary>
        public List<int> GetDelKeyOfstring(string idList)
        {
            // Items are trimmed and converted with CastTo(0), and only results greater than zero
            // are kept.
            return (idList ?? "").Split(',').Select(s => s.Trim().CastTo(0)).Where(id => id > 0).ToList();
        }

        /// <summary>
        /// 逻辑删除符合条件的记录(softDelete 设置删除标记后保存),返回 true_delete 或 false_delete
        /// </summary>
        public object DeleteApiReturn<T>(Expression<Func<T, bool>> where, Action<T> softDelete) where T : class
        {
            // Matches are materialized before any record is changed. Records that already have
            // TimeDeleted set are excluded by the read, so repeating the call returns
            // "false_delete".
            var list = GetModelByComparables(where).ToList();
            foreach (var m in list)
            {
                softDelete(m);
                Update(m);
            }
            return list.Count > 0 ? "true_delete" : "false_delete";
        }

        /// <summary>
        /// 删除 url 所指的文件;parm.IsDel 时一并删除 parm.idList 中的记录
        /// </summary>
        public void DelFileByUrl<T>(string url, ParmModel<T> parm)
        {
            // The file is removed only when the virtual path maps to a file that exists.
            if (!string.IsNullOrEmpty(url) && File.Exists(HostingEnvironment.MapPath(url)))
                File.Delete(HostingEnvironment.MapPath(url));
            // The database delete runs only when IsDel is true and idList is non-empty; it removes
            // rows outright rather than setting a deletion mark.
            if (!parm.IsDel || parm.idList == null || parm.idList.Count == 0)
                return;
            using (var db = new DbExecutor(Config))
            {
                // Ids are converted with CastTo(0) and bound as one list parameter for the IN @ids
                // clause.
                db.CreateInParam("ids", parm.idList.Select(id => id.CastTo(0)).ToList());
                db.ExecuteSql("DELETE FROM " + Table<T>() + " WHERE Id IN @ids");
            }
        }
    }
}
