/*
 * Converts raw database values to typed results and builds field lists. ConvertTo maps NULL and
 * DBNull to the type's default and handles enums, textual booleans, Guids and invariant-culture
 * numbers. The reader extensions feed column values through ConvertTo. The list Add helpers
 * normalise column names and drop null values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

namespace Util.Database
{
    /// <summary>
    /// 读取器、值及字段列表的扩展方法
    /// </summary>
    public static class DbExtensions
    {
        /// <summary>
        /// 把数据库值转换为指定类型,NULL 为类型默认值
        /// </summary>
        public static T ConvertTo<T>( object value )
        {
            if ( value == null || value == DBNull.Value )
                return default( T );
            // A value already of type T returns unchanged. Nullable targets convert to their
            // underlying type, so 5L requested as int? becomes 5 boxed as int, which then unboxes
            // to int?.
            if ( value is T )
                return (T)value;
            Type type = Nullable.GetUnderlyingType( typeof( T ) ) ?? typeof( T );
            object result;
            if ( type.IsEnum )
                result = value is string ? Enum.Parse( type, (string)value, true ) : Enum.ToObject( type, Convert.ChangeType( value, Enum.GetUnderlyingType( type ), CultureInfo.InvariantCulture ) );
            else if ( type == typeof( bool ) && value is string )
                result = (string)value == "1" || string.Equals( (string)value, "true", StringComparison.OrdinalIgnoreCase );
            else if ( type == typeof( Guid ) )
                result = value is byte[] ? new Guid( (byte[])value ) : new Guid( value.ToString() );
            else if ( type == typeof( string ) )
                result = value.ToString();
            else
                result = Convert.ChangeType( value, type, CultureInfo.InvariantCulture );
            return (T)result;
        }

        /// <summary>
        /// 读取指定列并转换类型
        /// </summary>
        public static T ToValue<T>( this IDataReader reader, string column )
        {
            // With a DbReader, a missing column yields null and so the default of T.
            return ConvertTo<T>( reader[column] );
        }

        /// <summary>
        /// 读取指定列并转换类型
        /// </summary>
        public static T GetValue<T>( this IDataReader reader, string column )
        {
            return ConvertTo<T>( reader[column] );
        }

        /// <summary>
        /// 转为去掉首尾空白的字符串,NULL 为空字符串
        /// </summary>
        public static string ToStringTrim( this object value )
        {
            if ( value == null || value == DBNull.Value )
                return string.Empty;
            return value.ToString().Trim();
        }

        /// <summary>
        /// 添加字段(字段名前的逗号、空白忽略;值为 null 的字段不添加)
        /// </summary>
        public static void Add( this List<DbFieldInfo> list, string column, object value )
        {
            // Only null is skipped; DBNull.Value is kept. A name such as " , Title" becomes
            // "Title".
            if ( value == null )
                return;
            list.Add( new DbFieldInfo { Name = column.Trim().TrimStart( ',' ).Trim(), Value = value } );
        }

        /// <summary>
        /// 添加指定类型的字段
        /// </summary>
        public static void Add( this List<DbFieldInfo> list, string column, object value, DbType type )
        {
            if ( value == null )
                return;
            list.Add( new DbFieldInfo { Name = column.Trim().TrimStart( ',' ).Trim(), Value = value, Type = type } );
        }
    }
}
