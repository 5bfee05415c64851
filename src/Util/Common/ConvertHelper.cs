/*
 * Typed shortcuts that each pass a database value to DbExtensions.ConvertTo with a fixed target
 * type: int, string, DateTime, bool or byte.
 */
using System;
using Util.Database;

namespace Util.Common
{
    /// <summary>
    /// 数据库值转换,NULL 为类型默认值
    /// </summary>
    public static class ConvertHelper
    {
        /// <summary>
        /// No method adds logic of its own; every conversion rule and failure comes from ConvertTo.
        /// </summary>
        public static int GetInteger( object value ) { return DbExtensions.ConvertTo<int>( value ); }

        public static string GetString( object value ) { return DbExtensions.ConvertTo<string>( value ); }

        public static DateTime GetDateTime( object value ) { return DbExtensions.ConvertTo<DateTime>( value ); }

        public static bool GetBoolean( object value ) { return DbExtensions.ConvertTo<bool>( value ); }

        public static byte GetByte( object value ) { return DbExtensions.ConvertTo<byte>( value ); }
    }
}
