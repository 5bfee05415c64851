/*
 * Writes one operation log row to the MisLog table. Over-long url or logInfo text is first written
 * in full through Logger, then cut down. The row is stamped with the current time, the fixed sign
 * "操作" and the operator name.
 */
using System;

using Util.Common;
using Util.Mapping;

using Dradatec.Information.Modules;

namespace Dradatec.WebFrame
{
    /// <summary>
    /// 日志管理器，用于记录其它操作的日志
    /// </summary>
    public class LogManager
    {
        /// <summary>
        /// 写入日志信息到数据表中
        /// </summary>
        /// <param name="logType">日志类型</param>
        /// <param name="logInfo">日志信息</param>
        /// <param name="url">执行的操作连接地址</param>
        /// <param name="operName">操作人名称</param>
        public static void DbLogWrite( string logType , string logInfo , string url , string operName )
        {

            // At 150 or more by StrHelper.GetStringLength, the full url goes to Logger before
            // being cut to 150.
            if ( StrHelper.GetStringLength( url ) >= 150 )
            {
                Logger.WriteLine( url , "LogManager_LogWriter" );
                url = StrHelper.CutLenString( url , 150 );
            }
            // The same rule applies to logInfo, with a limit of 1000.
            if ( StrHelper.GetStringLength( logInfo ) >= 1000 )
            {
                Logger.WriteLine( logInfo , "LogManager_LogWriter" );
                logInfo = StrHelper.CutLenString( logInfo , 1000 );
            }

            MisLog log           = new MisLog();
            log.MenuUrl   = url;
            log.LogSign   = "操作";
            log.LogType   = logType;
            // This timestamp is the DatCreate value that MisLogController filters on.
            log.DatCreate = DateTime.Now;
            log.Oper      = operName;
            log.LogInfo   = logInfo;
            log.Insert();
        }

    }
}
