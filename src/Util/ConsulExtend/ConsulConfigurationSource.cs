using System.Runtime.CompilerServices;
using Microsoft.Extensions.Configuration;

namespace Util.ConsulExtend {
    /// <summary>
    /// Consul 配置数据源
    /// </summary>
    public class ConsulConfigurationSource : IConfigurationSource {
        /// <summary>
        /// 基础Url
        /// </summary>
        private readonly string _baseUrl;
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
        private readonly int? _waitInterval;
        /// <summary>
        /// 是否轮询
        /// </summary>
        private readonly bool _reloadOnChanges;

        #region 配置构造

        /// <summary>
        /// 初始化Consul 配置数据源
        /// </summary>
        /// <param name="baseUrl">基础Url</param>
        /// <param name="configKey">配置键，示例：Util.Core.WebServer</param>
        /// <param name="subConfigKes">子配置键</param>
        /// <param name="waitInterval">等待时间</param>
        /// <param name="reloadOnChanges">贫变更时是否重新加载</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConsulConfigurationSource(string baseUrl, string configKey, string[] subConfigKes = null, int? waitInterval=default,
            bool reloadOnChanges = false) {
            // Values are kept unchanged; the default wait of 10 minutes is applied by the
            // provider.
            _baseUrl = baseUrl;
            _configKey = configKey;
            _subConfigKeys = subConfigKes;
            _waitInterval = waitInterval;
            _reloadOnChanges = reloadOnChanges;
        }
        #endregion

        #region 实现IConfigurationSource

        /// <summary>
        /// 为这个源创建IConfigurationProvider。
        /// </summary>
        /// <param name="builder">添加源的配置生成器。</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IConfigurationProvider Build(IConfigurationBuilder builder) {
            // Each Build call creates a new provider with its own client and its own polling
            // state.
            return new ConsulConfigurationProvider(_baseUrl, _configKey, _subConfigKeys, _waitInterval,_reloadOnChanges);
        }
        #endregion
    }
}
