/*
 * Provides short reader accessors that convert a named column through DbExtensions.ToValue or trim
 * it to text, with NULL giving an empty string. Also adds string helpers for emptiness and
 * Json.NET deserialisation.
 */
using System;
using System.Data;
using Newtonsoft.Json;
using Util.Database;

namespace Util
{
    /// <summary>
    /// 读取器列值与字符串的转换扩展
    /// </summary>
    public static class EntityExtensions
    {
        public static long ToLong( this IDataReader reader, string column ) { return reader.ToValue<long>( column ); }
        public static int ToInt( this IDataReader reader, string column ) { return reader.ToValue<int>( column ); }
        public static byte ToByte( this IDataReader reader, string column ) { return reader.ToValue<byte>( column ); }
        public static DateTime ToDateTime( this IDataReader reader, string column ) { return reader.ToValue<DateTime>( column ); }
        /// <summary>
        /// This method takes two parameters, so it adds to object.ToString rather than hiding it.
        /// NULL and DBNull give an empty string.
        /// </summary>
        public static string ToString( this IDataReader reader, string column ) { return reader[column].ToStringTrim(); }

        /// <summary>
        /// 是否为空串或null
        /// </summary>
        public static bool IsEmpty( this string value ) { return string.IsNullOrEmpty( value ); }

        /// <summary>
        /// JSON 文本转为对象
        /// </summary>
        public static T ToObject<T>( this string json ) { return JsonConvert.DeserializeObject<T>( json ); }
    }
}
