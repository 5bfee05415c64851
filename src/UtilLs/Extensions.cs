/*
 * Small helpers that turn values from one shape into another. CastTo and NullToDef fall back to a
 * default instead of failing. toJsonObject and toDEJson convert through JSON text.
 * BindModelForSearch copies property values from one instance to another by reflection, and
 * ParmModel carries the parameters of a delete request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web.Script.Serialization;
using Newtonsoft.Json;
using Util.Database;

namespace UtilLs
{
    /// <summary>
    /// 对象转换扩展
    /// </summary>
    public static class ObjectExtensions
    {
        /// <summary>
        /// 转换为指定类型,为空或不能转换时为默认值
        /// </summary>
        public static T CastTo<T>(this object value, T defaultValue)
        {
            // A null value returns defaultValue without calling DbExtensions.ConvertTo. Any
            // exception thrown by that conversion is also caught and turned into defaultValue, so
            // callers never see a conversion failure.
            try { return value == null ? defaultValue : DbExtensions.ConvertTo<T>(value); }
            catch (Exception) { return defaultValue; }
        }

        /// <summary>
        /// 为 null 时取新建的默认对象
        /// </summary>
        public static T NullToDef<T>(this T value) where T : class, new()
        {
            return value ?? new T();
        }

        /// <summary>
        /// 经 JSON 转换为指定类型(字符串按 JSON 文本解析)
        /// </summary>
        public static T toJsonObject<T>(this object value)
        {
            // A string is parsed as JSON text as it stands. Any other value is first serialized
            // and then read back as T, so properties are matched by name. For example, an
            // anonymous object { ID = 3 } becomes a T whose ID property is 3.
            return JsonConvert.DeserializeObject<T>(value as string ?? JsonConvert.SerializeObject(value));
        }

        /// <summary>
        /// 转为 Json() 可输出的字典、数组对象
        /// </summary>
        public static object toDEJson(this object value)
        {
            // Non-string values go through ToString(), so that text must itself be valid JSON. The
            // value must not be null, because value.ToString() would then throw.
            return new JavaScriptSerializer().DeserializeObject(value as string ?? value.ToString());
        }
    }

    /// <summary>
    /// 模型绑定
    /// </summary>
    public static class ClassModelBiz
    {
        /// <summary>
        /// 取查询用的模型副本
        /// </summary>
        public static T BindModelForSearch<T>(T model) where T : new()
        {
            // Starts from a fresh T and copies onto it only the properties of model that are not
            // null.
            return BindModelForSearch(new T(), model);
        }

        /// <summary>
        /// 把源模型的属性值复制到目标模型(includeNull 时也复制空值;includeProperties 选出要复制的属性)
        /// </summary>
        public static T BindModelForSearch<T>(T target, T source, bool includeNull = false, Func<PropertyInfo, bool> includeProperties = null)
        {
            // With no source, the target comes back untouched.
            if (source == null) return target;
            // Properties are taken from typeof(T), not from the runtime type. A property declared
            // only on a derived class is never copied, and read-only or write-only properties are
            // skipped.
            foreach (var p in typeof(T).GetProperties().Where(p => p.CanRead && p.CanWrite && (includeProperties == null || includeProperties(p))))
            {
                object value = p.GetValue(source, null);
                // By default a null on the source keeps the target's existing value. With
                // includeNull, the null overwrites it.
                if (value != null || includeNull) p.SetValue(target, value, null);
            }
            return target;
        }
    }

    /// <summary>
    /// 删除参数
    /// </summary>
    public class ParmModel<T>
    {
        public T c { get; set; }
        public List<string> idList { get; set; }
        public bool IsDel { get; set; }
    }
}
