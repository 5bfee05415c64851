namespace Util.Common
{
    /// <summary>
    /// 字符串辅助
    /// </summary>
    public static class StrHelper
    {
        /// <summary>
        /// 字符串长度(字符数,与 varchar(n) 的 n 同一计量;null 为 0)
        /// </summary>
        public static int GetStringLength( string str )
        {
            return str == null ? 0 : str.Length;
        }

        /// <summary>
        /// 截取前 maxLen 个字符,不拆开代理对
        /// </summary>
        public static string CutLenString( string str, int maxLen )
        {
            if ( str == null || str.Length <= maxLen )
                return str;
            if ( maxLen <= 0 )
                return string.Empty;
            if ( char.IsHighSurrogate( str[maxLen - 1] ) )
                maxLen--;
            return str.Substring( 0, maxLen );
        }
    }
}
