/*
 * Appends timestamped lines to one file per category per day under the application's App_Data/Logs
 * folder. A single lock serializes writes within the process.
 */
using System;
using System.IO;
using System.Text;

namespace Util.Common
{
    /// <summary>
    /// 文件日志:写入站点 App_Data/Logs/{分类}_{yyyyMMdd}.log
    /// </summary>
    public static class Logger
    {
        static readonly object locker = new object();

        /// <summary>
        /// 日志目录
        /// </summary>
        public static string LogDirectory { get; } = Path.Combine( AppDomain.CurrentDomain.BaseDirectory, "App_Data", "Logs" );

        /// <summary>
        /// 写入一行日志
        /// </summary>
        /// <param name="message">内容</param>
        /// <param name="category">分类,作为文件名前缀</param>
        public static void WriteLine( string message, string category )
        {
            if ( string.IsNullOrWhiteSpace( category ) )
                category = "Log";
            // Characters not allowed in file names become underscores, so category "a/b" writes to
            // a file whose name starts "a_b_".
            foreach ( char c in Path.GetInvalidFileNameChars() )
                category = category.Replace( c, '_' );
            string line = DateTime.Now.ToString( "yyyy-MM-dd HH:mm:ss.fff" ) + " " + message + Environment.NewLine;
            lock ( locker )
            {
                Directory.CreateDirectory( LogDirectory );
                // The directory is created on each write if it is missing, and the text is written
                // as UTF-8 without a byte order mark.
                File.AppendAllText( Path.Combine( LogDirectory, category + "_" + DateTime.Now.ToString( "yyyyMMdd" ) + ".log" ), line, new UTF8Encoding( false ) );
            }
        }
    }
}
