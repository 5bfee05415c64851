/*
 * Carries per-request data for an action: caller address, HTTP method, action and controller
 * names, query, arguments and body. ApiActionFilterAttribute fills ControllerName before the
 * action runs.
 */
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Dradatec.WebapiRefer
{
    public class ApiActionParameter
    {
        
        public string ClientIP { get; set; }
        public string HttpMethod { get; set; }
        public string ActionName { get; set; }
        public string ControllerName { get; set; }
        public NameValueCollection QueryString { get; set; }
        public Dictionary<string, object> Arguments { get; set; }
        public object Content { get; set; }
    }
}
