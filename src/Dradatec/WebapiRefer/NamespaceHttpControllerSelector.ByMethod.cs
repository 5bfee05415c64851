/*
 * Maps an incoming Web API request to a controller type by combining the route's controller name
 * with the HTTP method. A map of every known controller type, keyed by full type name, is built
 * once and kept on GlobalConfigurationRefer so later requests reuse it. SelectController reads the
 * route name and asks GetControllerFullName for keys of the form method_fullname. It builds a
 * descriptor from the first key found and answers 404 when there is none.
 */
namespace Dradatec.WebapiRefer
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net.Http;
    using System.Web.Http;
    using System.Web.Http.Controllers;
    using System.Web.Http.Dispatcher;

    public class NamespaceHttpControllerSelector : DefaultHttpControllerSelector
    {
        /// <summary>
        /// The shared map is built only while the stored one is null, and the ConcurrentDictionary
        /// constructor throws ArgumentException if two types share a FullName.
        /// </summary>
        ConcurrentDictionary<string, Type> GetControllerDictionary()
        {
            if (GlobalConfigurationRefer.ControllerWithNameAndNamespaceDictionary == null)
            {
                var controllerTypes = GlobalConfigurationRefer.AllControllerTypes;
                var keys = from c in controllerTypes select c.FullName;
                var values = from c in controllerTypes select c;

                var dictionary = keys.Zip(values, (key, value) => new KeyValuePair<string, Type>(key, value));
                GlobalConfigurationRefer.ControllerWithNameAndNamespaceDictionary = new ConcurrentDictionary<string, Type>(dictionary);
            }

            return GlobalConfigurationRefer.ControllerWithNameAndNamespaceDictionary;
        }

        public IEnumerable<string> GetControllerFullName(HttpRequestMessage request, string controllerName)
        {
            var dictionary = this.GetControllerDictionary();

            var method = request.Method.Method;

            // The leading dot keeps a longer name from matching: "User" gives ".User", which
            // "Ns.AppUser" does not end with.
            foreach (var item in dictionary.Keys.Where(k => { return k.EndsWith("." + controllerName); }))
            {
                // For a GET request and key "Ns.User" this gives "GET_Ns.User", which is yielded
                // only if a type with that exact full name is also in the map.
                var cMethod = $"{method}_{item}";

                if (dictionary.Keys.Any(key => { return string.Equals(key, cMethod); }))
                {
                    yield return cMethod;
                }
            }
        }

        public override HttpControllerDescriptor SelectController(HttpRequestMessage request)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            var controllerName = this.GetControllerName(request);
            if (String.IsNullOrEmpty(controllerName))
            {
                throw new HttpResponseException(request.CreateErrorResponse(System.Net.HttpStatusCode.NotFound, "HttpError_Null_Controller"));
            }

            var dictionary = this.GetControllerDictionary();

            // The sequence is lazy, so keys are checked only up to the first hit, and with several
            // matches the pick follows the dictionary's enumeration order.
            var key = this.GetControllerFullName(request, controllerName).FirstOrDefault(k => { return k != null; });

            if (key == null)
            {
                throw new HttpResponseException(request.CreateErrorResponse(System.Net.HttpStatusCode.NotFound, "HttpError_Null_Controller"));
            }

            // The descriptor carries the short route name, while its type comes from the
            // method-prefixed key.
            var controllerDescriptor = new HttpControllerDescriptor(ControllerConfigurationRefer.HttpConfiguration,
                controllerName, dictionary[key]);

            if (controllerDescriptor != null)
            {
                return controllerDescriptor;
            }

            throw new HttpResponseException(request.CreateErrorResponse(System.Net.HttpStatusCode.NotFound, "HttpError_Null_Controller"));
        }
    }
}
