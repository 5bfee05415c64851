/*
 * Feeds the .NET configuration system from Consul's key/value store. Load lists every key under
 * the main key and parses the entry <key>/appsettings.json as JSON into Data. It then lists each
 * configured sub key's subtree and writes those entries as colon-separated configuration keys,
 * using HasChanged and the shared Cache<LocalConsulConfigCache> to tell new values from changed
 * ones. With reloadOnChanges, the first Load that finds the JSON entry starts
 * CheckForChangesAsync. That task issues Consul blocking queries on _lastIndex and calls Load and
 * then OnReload whenever a result comes back, for as long as _reloadOnChanges, which is readonly,
 * stays true.
 */
using Consul;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using System.Threading;
using Util.Reflections;

namespace Util.ConsulExtend {
    /// <summary>
    /// Consul配置提供器
    /// </summary>
    public sealed partial class ConsulConfigurationProvider : ConfigurationProvider {
        /// <summary>
        /// 主配置键
        /// </summary>
        private readonly string _configKey;
        /// <summary>
        /// 子配置键
        /// </summary>
        private readonly string[] _subConfigKeys;
        /// <summary>
        /// 等待时间
        /// </summary>
        private readonly int _waitInterval;
        /// <summary>
        /// 是否轮询
        /// </summary>
        private readonly bool _reloadOnChanges;
        /// <summary>
        /// 轮询索引
        /// </summary>
        private ulong _lastIndex = 0;
        /// <summary>
        /// 运行任务
        /// </summary>
        private Task _runTask;
        /// <summary>
        /// Consul配置客户端
        /// </summary>
        private readonly ConsulClient _client;

        #region 构造方法

        /// <summary>
        /// 初始化Consul配置数据提供器
        /// </summary>
        /// <param name="baseUrl">基础Url</param>
        /// <param name="configKey">配置键，示例：Util.Core.WebServer</param>
        /// <param name="subConfigKes">子配置键</param>
        /// <param name="waitInterval">等待时间</param>
        /// <param name="reloadOnChanges">贫变更时是否重新加载</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConsulConfigurationProvider(string baseUrl, string configKey, string[] subConfigKes = null, int? waitInterval=default,
            bool reloadOnChanges = false) {
            // A malformed baseUrl throws from new Uri here, when the source builds the provider.
            _client = new ConsulClient(x => x.Address = new Uri(baseUrl));
            _configKey = configKey;
            _subConfigKeys = subConfigKes;
            // Without a value the wait defaults to 10, and the polling code reads it as minutes,
            // so blocking queries wait up to 10 minutes.
            _waitInterval = waitInterval ?? 10;
            _reloadOnChanges = reloadOnChanges;
        }
        #endregion

        #region Load(获取配置数据)

        /// <summary>
        /// 获取配置数据
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Load() {
            // .Result blocks the calling thread until Consul answers, and a failed request
            // surfaces from Load as an AggregateException.
            var response = _client.KV.List(_configKey).Result;
            var baseConfig = response.Response;
            // Example: with configKey 'Util.Core.WebServer' the entry looked for is
            // 'Util.Core.WebServer/appsettings.json', and other keys under the prefix are not used
            // at this point. A null listing, when the key is absent, also leaves appConfig null.
            KVPair appConfig = baseConfig?.SingleOrDefault(t => t.Key == _configKey + "/appsettings.json");
            // Without an appsettings.json entry under the key (or without the key), nothing loads
            // and no polling starts.
            if (appConfig == null)
                return;

            //开启轮询
            if (_reloadOnChanges && _runTask == null)
                this._runTask = Task.Factory.StartNew(CheckForChangesAsync, TaskCreationOptions.LongRunning);

            //加载主配置 appsettings.json（空值不解析）
            if (appConfig.Value != null && appConfig.Value.Length > 0)
                foreach (var pair in new ConfigurationBuilder().AddJsonStream(new MemoryStream(appConfig.Value)).Build().AsEnumerable())
                    if (pair.Value != null) Data[pair.Key] = pair.Value;

            //动态加载配置
            if (_subConfigKeys != null && _subConfigKeys.Length > 0) {
                // hasChange is set only when HasChanged finds a value that differs from its cached
                // copy; entries seen for the first time are already written to Data inside
                // HasChanged.
                bool hasChange = false;
                List<QueryResult<KVPair[]>> changedSubs = new List<QueryResult<KVPair[]>>();
                foreach (string subKey in _subConfigKeys) {
                    // The trailing slash keeps the listing to one subtree. Sub key 'Redis' lists
                    // 'Util.Core.WebServer/Redis/' and not a sibling such as
                    // 'Util.Core.WebServer/RedisBackup'.
                    QueryResult<KVPair[]> subData = _client.KV.List(_configKey + "/" + subKey + "/").Result;
                    // Every sub key is checked before any is written, so each subtree's cache is
                    // reconciled even after an earlier one reported a change.
                    if (HasChanged(subData))
                    {
                        hasChange = true;
                        changedSubs.Add(subData);
                    }
                }
                if (hasChange) {
                    // Only subtrees reported as changed are rewritten, and each one's whole
                    // listing is copied, not just the differing entries.
                    foreach (QueryResult<KVPair[]> changedSub in changedSubs) {
                        foreach (KVPair item in changedSub.Response) {
                            // Example: 'Util.Core.WebServer/Redis/Host' loses the
                            // 'Util.Core.WebServer/' text and becomes 'Redis:Host'. Replace
                            // removes every occurrence of that text, not only the leading one.
                            string key = item.Key.Replace(string.Concat(_configKey, "/"), "")
                                .Replace('/', ':');
                            // Text from the first '%' onward is dropped, so 'Redis:Host%2' is
                            // stored as 'Redis:Host', and a key starting with '%' becomes empty.
                            if (key.Contains('%'))
                            {
                                key = key.Split('%')[0];
                            }
                            string value = Encoding.UTF8.GetString(item.Value);
                            // The JSON was written first, so this assignment overwrites any
                            // appsettings.json value with the same key.
                            Data[key] = value;
                        }
                    }
                }
            }
        }
        #endregion

        #region ProcessData(处理数据)

        /// <summary>
        /// 处理数据
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ProcessData(QueryResult<KVPair[]> o, List<QueryResult<KVPair[]>> subResults = null) {
            // ToDictionary with OrdinalIgnoreCase throws ArgumentException if two Consul keys map
            // to names differing only in case.
            var result = o.Response.Select(kv => {
                // Strips the main key and its surrounding slashes:
                // 'Util.Core.WebServer/Redis/Host' becomes 'Redis:Host'.
                var key = kv.Key.Replace(_configKey, "").Trim('/').Replace('/', ':');
                var value = Encoding.UTF8.GetString(kv.Value);
                return new {
                    key,
                    value
                };
            }).ToDictionary(t => t.key, t => t.value, StringComparer.OrdinalIgnoreCase);
            // Entries are copied one by one, so existing Data keys not in this result are kept.
            foreach (var item in result)
            {
                base.Data[item.Key] = item.Value;
            }
            if (subResults != null)
            {
                foreach (var item in subResults)
                {
                    // A sub result with a null Response gives null through ?. and is skipped
                    // below.
                    var subResult = item.Response?.Select(kv => {
                        var key = kv.Key.Replace(_configKey, "").Trim('/').Replace('/', ':');
                        var value = Encoding.UTF8.GetString(kv.Value);
                        return new
                        {
                            key,
                            value
                        };
                    }).ToDictionary(t => t.key, t => t.value, StringComparer.OrdinalIgnoreCase);
                    if (subResult == null)
                        continue;
                    foreach (var sItem in subResult)
                    {
                        base.Data[sItem.Key] = sItem.Value;
                    }
                }
            }
        }
        #endregion

        #region CheckForChanges(检查变更)

        /// <summary>
        /// 检查变更
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CheckForChanges()
        {
            // The first check waits two minutes before querying Consul.
            Thread.Sleep(2 * 60000);

            var list = _client.KV.List(_configKey);
            if (list.Result.Response == null)
                return;
            var keys = list.Result.Response.Where(IsMatched).Select(kv => kv.Key).ToList();//只获取符合规则的子项
            // Keys with no entry yet in Cache<LocalConsulConfigCache> cause SetData to run before
            // polling starts.
            var keyCache = keys.Where(key => Cache<LocalConsulConfigCache>.GetValue(key) == null).ToList();
            if (keyCache.Count > 0) {
                SetData();
            }

            // SetPath records the matching entry's ModifyIndex as _lastIndex, the index the loop
            // below waits on.
            var response = _client.KV.List(_configKey, new QueryOptions { WaitTime = TimeSpan.FromMinutes(_waitInterval) });
            SetPath(response.Result);
            while (_reloadOnChanges)
            {
                try
                {
                    // WaitIndex makes Consul hold the request until the index passes _lastIndex or
                    // the wait time ends.
                    response = _client.KV.List(_configKey, new QueryOptions { WaitIndex = _lastIndex, WaitTime = TimeSpan.FromMinutes(_waitInterval) });
                    SetData();
                }
                catch (Exception)
                {
                    // On any error, the full Load runs instead of SetData.
                    Load();
                }
            }
        }
        #endregion

        #region HasChanged(判断是否有变更)

        /// <summary>
        /// 判断是否有变更
        /// </summary>
        /// <param name="o">查询结果</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool HasChanged(QueryResult<KVPair[]> o) {
            // changed is read in finally, so it is set before the early return.
            bool changed = false;
            try {

                // A null Response throws here and lands in the catch, so a missing subtree counts
                // as unchanged.
                foreach (var item in o.Response) {
                    var obj = Cache<LocalConsulConfigCache>.GetValue(item);
                    if (obj == null) {
                        // A first-seen entry is written straight into Data, with the main key and
                        // its slash removed and '/' mapped to ':', then cached. Such entries never
                        // set changed.
                        base.Data[item.Key.Replace(_configKey + "/", "").Replace('/', ':')] = System.Text.Encoding.UTF8.GetString(item.Value);
                        Cache<LocalConsulConfigCache>.Add(item);
                        continue;
                    }
                    // The first differing entry ends the scan, so later entries are neither
                    // compared nor cached in this pass.
                    if (LocalConsulConfigCache.IsChanged(obj, item)) {
                        changed = true;
                        return true;
                    }
                }

                return false;
            }
            catch (Exception) {
                // Any failure, including decoding a null value, is reported as no change.
                return false;
            }
            finally
            {
                // After a change the cache entries of every returned key are removed, so the next
                // call caches the new values.
                if (changed && o.Response != null)
                {
                    foreach (var item in o.Response)
                    {
                        // Removing every returned key, not only the changed one, makes the next
                        // Load treat the whole subtree as new and write it through the first-seen
                        // path.
                        Cache<LocalConsulConfigCache>.Remove(item.Key);
                    }
                }
            }
        }
        #endregion

        #region IsMatched(KVPair条件)

        /// <summary>
        /// KVPair条件
        /// </summary>
        /// <param name="o">KVPair</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsMatched(KVPair o) {
            return !IsEnd(o.Key);
        }
        #endregion

        #region SetPath(设置路径)

        /// <summary>
        /// 设置路径
        /// </summary>
        /// <param name="o">查询结果</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetPath(QueryResult o) {
            var response = (o as QueryResult<KVPair[]>)?.Response;
            if (response == null) return;
            // First throws InvalidOperationException when no entry satisfies IsEnd.
            var kv = response.First(p => IsEnd(p.Key));
            // This ModifyIndex becomes the wait index for later blocking queries.
            this._lastIndex = kv.ModifyIndex;
            var segments = kv.Key.Split('/');
            // Segments other than the last are concatenated with no separator, so key 'A/B/C'
            // gives path 'AB'.
            var path = string.Join("", segments.Take(segments.Length - 1));
            // A null value is stored as an empty string.
            this.Data[path] = Encoding.UTF8.GetString(kv.Value ?? new byte[] { });
        }
        #endregion

        #region CheckForChangesAsync(检查变更异步任务)

        /// <summary>
        /// 检查变更异步任务
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private async Task CheckForChangesAsync() {
            await Task.Delay(TimeSpan.FromMilliseconds(150));
            QueryOptions queryOptions = new QueryOptions();
            queryOptions.WaitTime = TimeSpan.FromMinutes(_waitInterval);
            // This call has no WaitIndex, so Consul answers at once; it only seeds _lastIndex, and
            // its data is not loaded.
            QueryResult<KVPair[]> response = _client.KV.List(_configKey, queryOptions).Result;
            _lastIndex = response.LastIndex;
            while (_reloadOnChanges) {
                try {
                    queryOptions = new QueryOptions();
                    // Consul holds this request until the prefix's index moves past _lastIndex or
                    // the wait time, in minutes, runs out.
                    queryOptions.WaitIndex = _lastIndex;
                    queryOptions.WaitTime = TimeSpan.FromMinutes(_waitInterval);
                    response = await _client.KV.List(_configKey, queryOptions);
                    // Consul also answers when the wait time expires, so a reload can happen every
                    // wait interval even with no change.
                    if (response != null && response.Response != null) {
                        _lastIndex = response.LastIndex;
                        // Load re-reads everything, and because _runTask is already set it starts
                        // no second poller.
                        Load();
                        // OnReload signals the provider's reload token, so change listeners see
                        // the new Data.
                        OnReload();
                    }
                }
                catch {
                    // Any error, including one from Load, pauses 3 seconds and retries with the
                    // same _lastIndex.
                    await Task.Delay(TimeSpan.FromMilliseconds(3000.0));
                }
            }
        }
        #endregion

        #region IsAddItem(判断是否添加项)

        /// <summary>
        /// 判断是否添加项
        /// </summary>
        /// <param name="o">KVPair</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsAddItem(KVPair o) {
            // Returns false for the folder entry itself, such as key 'Util.Core.WebServer/', and
            // true for every other key.
            if (o.Key.EndsWith(_configKey + "/")) return false;
            return true;
        }
        #endregion
    }
}
