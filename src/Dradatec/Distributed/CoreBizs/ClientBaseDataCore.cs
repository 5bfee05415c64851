/*
 * Reads and writes JSON text keyed by a name as setting records through a ClientBaseDataService,
 * not through the file system. The static BaseDataService field is shared by all paths and is
 * created by whichever path first finds it null. Initialize starts one background thread that
 * checks every second and creates the service if it is still missing, logging construction
 * failures. ReadJsonFile returns a record's content or null. WriteJsonFile updates an existing
 * record or adds a new one. CacheEntry binds one key and routes its reads and writes to those two
 * static methods.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using Util.Logs;
using Dradatec.Distributed.Services;

namespace Dradatec.Distributed.CoreBizs
{
    /// <summary>
    /// 客户端基础数据
    /// </summary>
    public sealed class ClientBaseDataCore
    {
        #region 内部类CacheEntry
        /// <summary>
        /// Directory holds the key passed straight to ReadJsonFile and WriteJsonFile; the entry
        /// itself adds only a per-instance lock around writes.
        /// </summary>
        internal class CacheEntry
        {
            #region 定义变量
            private readonly object _lock = new object();
            public string Directory { get; set; }
            #endregion
            
            #region ReadContent 取得数据
            /// <summary>
            /// 取得数据
            /// </summary>
            /// <returns></returns>
            public string ReadContent()
            {
                return ClientBaseDataCore.ReadJsonFile(Directory);
            }
            #endregion
            #region WriteContent 写入数据
            /// <summary>
            /// 写入数据
            /// </summary>
            /// <param name="s"></param>
            public void WriteContent(string s)
            {
                // Serializes writes made through this same entry, so two WriteContent calls on it
                // cannot interleave their lookup and add or edit. ReadContent takes no lock, and
                // writes through other entries or direct WriteJsonFile calls are not covered by
                // it.
                lock (_lock)
                {
                    ClientBaseDataCore.WriteJsonFile(Directory, s);
                }
            }
            #endregion
        }
        #endregion
        #region 静态方法区
        private static object _myLock = new object();
        private static Thread _scanThread;
        private static int _group_cache_time_out_seconds = 60;
        /// <summary>
        /// Shared by the scan thread, ReadJsonFile and WriteJsonFile; whichever reaches it while
        /// null first creates the instance.
        /// </summary>
        private static ClientBaseDataService BaseDataService = null;
        #endregion
        #region 静态方法Initialize 初始化
        /// <summary>
        /// 初始化
        /// </summary>
        public static void Initialize()
        {

            // Double start is prevented by checking _scanThread under _myLock, so only one background
            // thread is ever created even if Initialize is called concurrently.
            lock (_myLock)
            {
                if (_scanThread != null)
                    return;

                //启动扫描线程
                _scanThread = new Thread(delegate ()
                {
                    // Runs for the life of the process; IsBackground = true keeps the thread from
                    // holding the process open at shutdown.
                    while (true)
                    {
                        // Each pass waits first, so the thread creates the service at the earliest
                        // about one second after Initialize, unless a read or write has already
                        // created it.
                        Thread.Sleep(1000);
                        try
                        {
                            if (BaseDataService == null)
                            {
                                BaseDataService = new ClientBaseDataService();
                            }
                        }
                        catch (Exception err)
                        {
                            // A constructor failure is logged and retried on the next pass, so the
                            // loop never ends because of it.
                            LoggerHelper.Error(err.Message, "ClientBaseDataManager" + err.StackTrace);
                        }
                    }
                })
                { IsBackground = true };

                _scanThread.Start();
            }
        }
        #endregion
        #region 静态方法ReadJsonFile
        /// <summary>
        /// 读取配置文件
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static string ReadJsonFile(string fileName)
        {
            if (BaseDataService == null)
            {
                BaseDataService = new ClientBaseDataService();
            }
            // The lookup uses the name exactly as given; a null model means no stored record, and
            // the caller gets null back.
            ClientSettingInfo model = BaseDataService.get_setting_json(fileName);
            if (model == null)
            {
                return null;
            }

            // Any exception while reading CONTENT is logged under the ReadJsonFile-error tag and
            // then rethrown unchanged to the caller.
            try
            {
                return model.CONTENT;
            }
            catch (Exception ex)
            {
                LoggerHelper.Error(ex.Message, "ReadJsonFile-error");
                throw;
            }
        }
        #endregion
        #region 静态方法WriteJsonFile 写入配置文件
        /// <summary>
        /// 写入配置文件
        /// </summary>
        /// <param name="fileName">文件名称</param>
        /// <param name="json">json字符串</param>
        public static void WriteJsonFile(string fileName, string json)
        {
            ///取得文件
            ///根据文件名称查出文件是否存在
            ///首先查出文件
            if (BaseDataService == null)
            {
                BaseDataService = new ClientBaseDataService();
            }
            // Works as an upsert: when a record is found, only its CONTENT is replaced and its
            // other fields are kept.
            ClientSettingInfo model = BaseDataService.get_setting_json(fileName);

            //编辑数据
            if (model != null)
            {
                model.CONTENT = json;
                BaseDataService.edit(model);
            }
            else
            {
                // A new record uses the name for both CODE and NAME. For example,
                // WriteJsonFile("a.json", "{}") adds a record with CODE = NAME = "a.json", and a
                // later call whose lookup finds it by that name edits it instead.
                model = new ClientSettingInfo();
                model.CODE = fileName;
                model.CONTENT = json;
                model.NAME = fileName;

                //写入数据

                BaseDataService.add(model);
                //添加数据库记录
            }
        }
        #endregion

        private readonly static ConcurrentDictionary<string, CacheEntry> _fileCaches = new ConcurrentDictionary<string, CacheEntry>();
    }
}
