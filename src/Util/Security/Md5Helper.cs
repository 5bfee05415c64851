/*
 * Hashes a string's UTF-8 bytes with MD5 and returns the 16-byte digest as 32 lowercase hex
 * characters.
 */
using System.Security.Cryptography;
using System.Text;

namespace Util.Security
{
    /// <summary>
    /// MD5
    /// </summary>
    public static class Md5Helper
    {
        /// <summary>
        /// UTF-8 字节的 MD5,32位小写十六进制
        /// </summary>
        public static string Encrypt( string value )
        {
            using ( var md5 = MD5.Create() )
            {
                var sb = new StringBuilder( 32 );
                // A null input is hashed as the empty string instead of throwing.
                foreach ( byte b in md5.ComputeHash( Encoding.UTF8.GetBytes( value ?? string.Empty ) ) )
                    sb.Append( b.ToString( "x2" ) );
                return sb.ToString();
            }
        }
    }
}
