/*
 * Gathers a snapshot of host, process and ASP.NET figures from the current request context and the
 * process environment into public string fields, all filled by the constructor.
 */
using System;
using System.Web;

namespace Dradatec.WebFrame.WebUI
{
    public class SysInformation
    {
        public string ServerOS;

        public string CpuSum;

        public string CpuType;

        public string MachineName;

        public string ServerName;

        public string ServerPath;

        public string ServerNet;

        public string ServerArea;

        public string ServerStart;

        public string PrStart;

        public string AspNetN;

        public string AspNetCpu;

        public string ServerSessions;

        public string ServerApp;

        public string ServerCache;

        public string ServerFso;

        public string ServerAppN;

        public string ServerTimeOut;

        public string MemoryLoad;

        public string TotalPhys;

        public string AvailPhys;

        public string TotalPageFile;

        public string AvailPageFile;

        public string TotalVirtual;

        public string SessionTime;

        public string RunTime;

        /// <summary>
        /// Fields are filled in order and any exception ends filling silently. A failure such as a
        /// missing "SessionCounter" application value leaves that field and every later one null.
        /// </summary>
        public SysInformation(HttpContextBase context)
        {
            try
            {
                // Only the numeric version comes from the runtime; the "Windows NT " prefix is
                // always added.
                ServerOS = "Windows NT " + Environment.OSVersion.Version;

                CpuSum = Environment.ProcessorCount.ToString();
                //主机名
                MachineName = Environment.MachineName;
                //域名
                ServerName = context.Server.MachineName;
                //服务器IP地址
                ServerNet = context.Request.ServerVariables["LOCAL_ADDR"];
                //物理路径
                ServerPath = context.Server.MapPath(".").ToLower();

                //服务器区域
                ServerArea = System.Threading.Thread.CurrentThread.CurrentCulture.ToString();
                //系统启动时间
                ServerStart = DateTime.Now.AddMilliseconds(-Environment.TickCount).ToString();

                //主进程ID
                PrStart = Environment.ProcessorCount.ToString();
                // A null SERVER_SOFTWARE variable makes ToLower throw, which stops filling at this
                // point.
                AspNetN = context.Request.ServerVariables["SERVER_SOFTWARE"].ToLower();

                //会话总数
                ServerSessions = context.Application["SessionCounter"].ToString();
                //应用程序数
                ServerApp = context.Application.Count.ToString();
                //缓存
                ServerCache = context.Cache.Count.ToString();

                //最大线程数
                ServerFso = context.Server.ScriptTimeout.ToString();
                //当前可用线程数
                int workerThreads, completionPortThreads;
                // Only the available worker-thread count is kept; the completion-port count is
                // discarded.
                System.Threading.ThreadPool.GetAvailableThreads(out workerThreads, out completionPortThreads);
                ServerAppN = workerThreads.ToString();

                //服务器Session超时
                ServerTimeOut = context.Session.Timeout.ToString();

                // Integer division truncates to whole hours since the host started: 90,000,000
                // ticks give 90,000 seconds and then 25 hours.
                RunTime = ((Environment.TickCount / 1000) / 3600).ToString();
            }
            catch (Exception)
            {
            }
        }
    }
}
