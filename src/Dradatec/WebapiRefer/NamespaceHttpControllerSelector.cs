using System;
using System.Linq;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Dispatcher;
using System.Net.Http;
using System.Collections.Generic;
using System.Collections.Concurrent;

namespace Dradatec.WebapiRefer {
    /// <summary>
    /// 命名空间 Http 控制器选择器
    /// </summary>
    public class NamespaceHttpControllerSelector : DefaultHttpControllerSelector {
        /// <summary>
        /// 初始化命名空间 Http 控制器选择器
        /// </summary>
        /// <param name="configuration">Http配置</param>
        public NamespaceHttpControllerSelector( HttpConfiguration configuration )
            : base( configuration ) {
        }

        /// <summary>
        /// 获取控制器类型
        /// </summary>
        private ConcurrentDictionary<string, Type> GetControllerTypes() {
            // Uses the global configuration's services, not the configuration given to the
            // constructor, and rebuilds the map on every call, so each selection rescans the
            // resolved assemblies.
            var services = GlobalConfiguration.Configuration.Services;
            var types = services.GetHttpControllerTypeResolver().GetControllerTypes( services.GetAssembliesResolver() );
            // Keys ignore case, so full names that differ only in case collapse into one entry and
            // the later type wins.
            var result = new ConcurrentDictionary<string, Type>( StringComparer.OrdinalIgnoreCase );
            foreach ( Type t in types.Where( type => type != null && type.FullName != null ) )
                result[t.FullName] = t;
            return result;
        }

        /// <summary>
        /// 获取控制器全名集合
        /// </summary>
        /// <param name="request">http请求</param>
        /// <param name="controllerName">控制器名,无后缀</param>
        public IEnumerable<string> GetControllerFullName( HttpRequestMessage request, string controllerName ) {
            var controllers = GetControllerTypes();

            //读取路由中的namespace参数
            var routeData = request.GetRouteData();
            // Missing route data or a missing "namespace" value gives an empty string, which turns
            // the namespace filter off.
            var namespacePara = routeData == null ? "" : ( routeData.Values["namespace"] ?? "" ).ToString();
            // For example, controllerName "Order" with suffix "Controller" gives
            // ".OrderController", which matches "App.Api.OrderController" but not
            // "App.Api.MyOrderController".
            string suffix = "." + controllerName + ControllerSuffix;
            // With namespace "App.Api", a key must start with "App.Api.", and the trailing dot
            // keeps "App.ApiV2.OrderController" out, but a nested "App.Api.V1.OrderController"
            // still matches.
            IEnumerable<string> list = from key in controllers.Keys
                where key.EndsWith( suffix, StringComparison.OrdinalIgnoreCase )
                    && ( namespacePara.Length == 0 || key.StartsWith( namespacePara + ".", StringComparison.OrdinalIgnoreCase ) )
                select key;
            return list.ToList();
        }

        /// <summary>
        /// 选择控制器
        /// </summary>
        public override HttpControllerDescriptor SelectController( HttpRequestMessage request ) {
            var controllerName = GetControllerName( request );
            if ( !string.IsNullOrEmpty( controllerName ) ) {
                var fullNames = GetControllerFullName( request, controllerName ).ToList();
                // Only a single, unambiguous match is used; zero or several matches fall through
                // to the default selector.
                if ( fullNames.Count == 1 ) {
                    var controllers = GetControllerTypes();
                    Type type;
                    // The map is rebuilt here, so if the lookup misses, the request falls through
                    // to the base selector.
                    if ( controllers.TryGetValue( fullNames[0], out type ) )
                        return new HttpControllerDescriptor( request.GetConfiguration(), controllerName, type );
                }
            }
            // Also reached when the route yields no controller name.
            return base.SelectController( request );
        }
    }
}
