/*
 * Keeps process-wide static state: the current WebapiOption, which ConfigureWebapiOption replaces
 * and GetWebapiOption returns, and a cache that resolves file names to paths. The static
 * constructor installs default options, so GetWebapiOption returns a non-null value even before
 * configuration.
 */
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;

namespace Dradatec.WebRefer {
    public static class WebapiHelper {
        /// <summary>
        /// The first path resolved for a name is kept for the life of the process, even if the file
        /// appears somewhere else later.
        /// </summary>
        private static ConcurrentDictionary<string, string> realFilePath = new ConcurrentDictionary<string, string>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static WebapiOption webapiOption;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static WebapiOption GetWebapiOption() {
            return webapiOption;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetWebapiOption(WebapiOption value) {
            webapiOption = value;
        }

        /// <summary>
        /// Tracks the largest WebFileHelper.LastWriteTime seen by the getter.
        /// </summary>
        private static long lastTime;
        private static WebapiInfo webapiInfo;

        /// <summary>
        /// 获取webapi配置信息
        /// </summary>
        public static WebapiInfo WebapiInfo {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                // Zero means the value has never been read; later reads advance it only when the
                // file time grows.
                if (lastTime == 0 || lastTime < WebFileHelper.LastWriteTime) {
                    lastTime = WebFileHelper.LastWriteTime;
                }
                return webapiInfo;
            }
        }
        static WebapiHelper() {
            realFilePath = new ConcurrentDictionary<string, string>();
            SetWebapiOption(new WebapiOption());
        }

        /// <summary>
        /// 注册 JsonServiceModel json服务配置
        /// </summary>
        /// <param name="services"></param>
        /// <param name="action">配置回调</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ConfigureWebapiOption(
            this IServiceCollection services,
            Action<WebapiOption> action) {
            // Each call starts from a fresh WebapiOption, so settings from an earlier call are
            // dropped; a null action throws.
            SetWebapiOption(new WebapiOption());
            action.Invoke(GetWebapiOption());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetFilePath(string fileName) {
            // GetOrAdd can run the factory more than once under concurrent first calls, but only
            // one result is stored.
            return realFilePath.GetOrAdd(fileName, file => {
                // The current directory wins; for example "app.json" resolves to "{cwd}/app.json"
                // if that exists, and otherwise to the path that ReflectHelper gives next to the
                // assembly.
                string path = Directory.GetCurrentDirectory() + '/' + file;
                if (!File.Exists(path)) {
                    path = ReflectHelper.GetAssemblyPath(file);
                };
                return path;
            });
        }
    }
}
