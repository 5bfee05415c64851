/*
 * Null and default checks for values. Strings count as empty when null or "", and other values
 * when null or equal to their type's default.
 */
namespace Dradatec
{
    /// <summary>
    /// 值的判空扩展
    /// </summary>
    public static class ValueExtensions
    {
        /// <summary>
        /// 是否为null或空字符串
        /// </summary>
        public static bool IsEmpty( this string value )
        {
            return string.IsNullOrEmpty( value );
        }

        /// <summary>
        /// 是否为null或类型默认值
        /// </summary>
        public static bool IsNullOrEmpty<T>( this T value )
        {
            // For a value type, equality with the default decides, so an int of 0 is empty. For
            // string the default is null, so "" is not empty here.
            return value == null || value.Equals( default( T ) );
        }
    }
}
