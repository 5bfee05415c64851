/*
 * Buffers MisLogger entries in memory and writes them out on SaveChange through
 * LogManager.DbLogWrite. Each entry is tagged with the raw URL of the request that performs the
 * save.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Dradatec.WebFrame;

namespace Dradatec.Information.Repository
{
    /// <summary>
    /// 日志记录
    /// </summary>
    public class MisLogger
    {
        public DateTime LogDate { get; set; }
        public string LogOP { get; set; }
        public int LogOpID { get; set; }
        public string LogType { get; set; }
        public string LogInfo { get; set; }
        public string LogIP { get; set; }
    }

    /// <summary>
    /// 日志仓储:保存时经 LogManager 写入 mis_log 表
    /// </summary>
    public class MisLoggerRepository
    {
        private readonly List<MisLogger> logs = new List<MisLogger>();

        public MisLoggerRepository(string dbKey)
        {
        }

        public void Add(MisLogger log)
        {
            logs.Add(log);
        }

        public void SaveChange()
        {
            // Read once per save, and null outside a request. Every buffered entry gets the saving
            // request's URL, not the URL of the request that added it.
            var url = HttpContext.Current == null ? null : HttpContext.Current.Request.RawUrl;
            foreach (var log in logs)
            {
                LogManager.DbLogWrite(log.LogType, log.LogInfo, url, log.LogOP);
            }
            // Cleared only after all writes succeed. If a write throws, the next SaveChange writes
            // the earlier entries again.
            logs.Clear();
        }
    }
}
