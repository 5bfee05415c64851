/*
 * Registers the Consul integration with the host. One AddConsulConfiguration overload wraps its
 * arguments in a ConsulConfigurationSource and adds it to the configuration builder; that source's
 * Build later creates the provider that reads Consul. AddConsulConfigCenterManager builds a
 * ConsulConfigCenterManager immediately and registers that one instance as a singleton.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Util.Common;
using System.Runtime.CompilerServices;

namespace Util.ConsulExtend {
    /// <summary>
    /// Consul 构建器扩展
    /// </summary>
    public static class ConsulBuilderExtensions {
        /// <summary>
        /// 添加Consul配置数据源
        /// </summary>
        /// <param name="configurationBuilder">配置构建器</param>
        /// <param name="configuration">默认配置</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IConfigurationBuilder AddConsulConfiguration(this IConfigurationBuilder configurationBuilder,
            IConfiguration configuration) {
            // Returns the builder as it was: no source is added and the configuration argument is
            // not read.
            return configurationBuilder;
        }

        /// <summary>
        /// 添加Consul配置数据源
        /// </summary>
        /// <param name="configurationBuilder">配置构建器</param>
        /// <param name="baseUrl">基础Url</param>
        /// <param name="configKey">配置键，示例：Util.Core.WebServer</param>
        /// <param name="subConfigKes">子配置键</param>
        /// <param name="waitInterval">等待时间</param>
        /// <param name="reloadOnChanges">贫变更时是否重新加载</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IConfigurationBuilder AddConsulConfiguration(this IConfigurationBuilder configurationBuilder, string baseUrl, string configKey,
            string[] subConfigKes = null, int? waitInterval=default, bool reloadOnChanges = false)
        {
            // Arguments pass through unchanged, because the source only stores them; a null
            // waitInterval becomes 10 later, in the provider.
            return configurationBuilder.Add(new ConsulConfigurationSource(baseUrl, configKey, subConfigKes, waitInterval, reloadOnChanges));
        }

        /// <summary>
        /// 添加Consul 配置中心管理器
        /// </summary>
        /// <param name="services">服务集合</param>
        /// <param name="baseUrl">基础Url</param>
        /// <param name="cacheInterval">缓存间隔（单位：毫秒）</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IServiceCollection AddConsulConfigCenterManager(this IServiceCollection services,
            string baseUrl, int? cacheInterval=default) {
            // The manager and its ConsulClient are built at registration time, so a malformed
            // baseUrl throws from new Uri during this call rather than on first resolve.
            services.AddSingleton(new ConsulConfigCenterManager(baseUrl, cacheInterval));
            return services;
        }
    }
}
