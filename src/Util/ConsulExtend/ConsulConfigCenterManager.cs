/*
 * Wraps a ConsulClient for service registration, service discovery and key/value access behind
 * IConfigCenterManager. Service lists read from Consul are kept in a MemoryCacher built from the
 * cache interval. They are cached under a key per service name, or under one fixed key for the
 * full list, so repeated calls within that interval skip the network. GetServiceListAsync also
 * takes _locker for its key across both the cache check and the fetch, and releases it in finally.
 * KV reads decode UTF-8 and deserialize with Serializer, KV writes encode UTF-8, and registration
 * attaches an HTTP health check. Dispose releases the client.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Consul;
using Util.Common.ConfigCenter;
using Util.Common;
using System.Runtime.CompilerServices;
using System.Threading;
using Util.Common.Optimized.Locker.MutipleLocker;
using Util.Common.Optimized;

namespace Util.ConsulExtend {
    /// <summary>
    /// Consul 配置中心管理器
    /// </summary>
    public partial class ConsulConfigCenterManager : IConfigCenterManager, IDisposable {
        /// <summary>
        /// Consul客户端
        /// </summary>
        private readonly ConsulClient _client;
        /// <summary>
        /// 缓存间隔（单位：毫秒）
        /// </summary>
        private int _cacheInterval;
        /// <summary>
        /// 缓存器
        /// </summary>
        private MemoryCacher _cacher;

        #region 构造方法

        /// <summary>
        /// 初始化Consul客户端
        /// </summary>
        /// <param name="url">Url</param>
        /// <param name="cacheInterval">缓存间隔（单位：毫秒）</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConsulConfigCenterManager(string url, int? cacheInterval=default) {
            _client = new ConsulClient(config => {
                config.Address = new Uri(url);
            });
            // A null interval is stored as 0, while the cacher receives the nullable value itself.
            _cacheInterval = cacheInterval.GetValueOrDefault();
            _cacher = new MemoryCacher(cacheInterval);
        }

        /// <summary>
        /// 销毁
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose() { _client.Dispose(); }
        #endregion

        #region ServiceRegisterAsync(注册服务)

        /// <summary>
        /// 注册服务
        /// </summary>
        /// <param name="registrationInfo">服务注册信息</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task ServiceRegisterAsync(ServiceRegistrationInfo registrationInfo) {
            // When ConsulAddress is set, it decides the host and port Consul records, while the
            // health check below still calls Address. A URI ending in port 8080 registers Port
            // 8080, and an http URI without an explicit port gives the scheme default 80.
            Uri uri = new Uri(registrationInfo.ConsulAddress ?? registrationInfo.Address);
            var registration = new AgentServiceRegistration() {
                ID = registrationInfo.ServiceId,
                Name = registrationInfo.ServiceName,
                Address = uri.Host,
                Port = uri.Port
            };
            // Consul calls the check URL every 10 seconds with a 5 second timeout, and removes the
            // service once it has stayed critical for 25 seconds.
            AgentServiceCheck check = new AgentServiceCheck() {
                DeregisterCriticalServiceAfter = TimeSpan.FromSeconds(25),
                Interval = TimeSpan.FromSeconds(10),
                HTTP = registrationInfo.Address + "/api/Services/Actions/Check",
                Timeout = TimeSpan.FromSeconds(5)
            };
            registration.Check = check;
            await _client.Agent.ServiceRegister(registration);
        }
        #endregion

        #region ServiceDeregisterAsync(取消服务注册)

        /// <summary>
        /// 取消服务注册
        /// </summary>
        /// <param name="serviceId">服务Id</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task ServiceDeregisterAsync(string serviceId)
        {
            await _client.Agent.ServiceDeregister(serviceId);
        }
        #endregion

        #region GetServiceListAsync(获取服务列表)

        /// <summary>
        /// 获取服务列表
        /// </summary>
        /// <param name="serviceName">服务名称</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<List<ServiceInfo>> GetServiceListAsync(string serviceName) {
            // Example: service 'Order' is cached under 'Order:ServiceList'.
            var key = serviceName + ":ServiceList";
            var lockObj = await _locker.GetOrAddAsync(key);
            try {
                var list = _cacher.Get<List<ServiceInfo>>(key);
                // A cached list, even an empty one, is returned without contacting Consul; only a
                // default result from the cacher leads to a fetch.
                if (list != default) return list;

                // This overload sets no passing-only filter, so instances in any health state
                // reach NodeConvert.
                var result = await _client.Health.Service(serviceName);
                list = NodeConvert.GetServiceList(result.Response.Select(t => t.Service), serviceName);

                _cacher.Set(key, list);
                return list;
            }
            finally {
                // Release runs even when the Consul call or the conversion throws, so the key is
                // not left held.
                _locker.Release(key);
            }
        }
        #endregion

        #region GetAllServiceListAsync(获取所有服务列表)

        /// <summary>
        /// 获取所有服务列表
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<List<ServiceInfo>> GetAllServiceListAsync() {
            // This path has a fixed key and takes no lock, so calls made before the first Set can
            // each query the agent.
            var key = "GetAllServiceListAsync";
            var list = _cacher.Get<List<ServiceInfo>>(key);
            if (list != default) return list;
            // Agent.Services lists the services registered with the agent this client points at,
            // not the whole catalog.
            var result = await _client.Agent.Services();

            list = NodeConvert.GetServiceList(result.Response.Values);

            _cacher.Set(key, list);
            return list;
        }
        #endregion

        #region KvGetAsync(KV获取配置值)

        /// <summary>
        /// KV获取配置值
        /// </summary>
        /// <param name="key">配置键</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<T> KvGetAsync<T>(string key) {
            var raw = await _client.KV.Get(key);
            // A missing key yields a null Response, so callers get default(T) rather than an
            // exception.
            if (raw == null || raw.Response == null) return default;
            var value = raw.Response.Value;
            // An empty stored value also returns default(T) without calling the serializer.
            if (value == null || value.Length <= 0) return default;
            var content = Encoding.UTF8.GetString(value);
            return Serializer.ToObject<T>(content);
        }
        #endregion

        #region KvPutAsync(KV写入配置值)

        /// <summary>
        /// KV写入配置值
        /// </summary>
        /// <param name="key">配置键</param>
        /// <param name="value">配置值</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<bool> KvPutAsync(string key, string value) {
            // Encoding.UTF8.GetBytes throws ArgumentNullException for a null value, so value must
            // be non-null.
            var model = new KVPair(key) {
                Value = Encoding.UTF8.GetBytes(value),
                Flags = 100
            };
            var result = await _client.KV.Put(model);
            // Response carries Consul's true/false result for the write.
            return result.Response;
        }
        #endregion

        #region KvDeleteAsync(删除KV配置)

        /// <summary>
        /// 删除KV配置
        /// </summary>
        /// <param name="key">配置键</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<bool> KvDeleteAsync(string key) {
            var result = await _client.KV.Delete(key);
            // Response carries Consul's true/false result for the deletion.
            return result.Response;
        }
        #endregion
    }
}
