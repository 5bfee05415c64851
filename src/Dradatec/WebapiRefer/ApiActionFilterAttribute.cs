/*
 * Web API action filter that adjusts arguments before an action runs and the response after it.
 * Before execution, each argument whose runtime type is exactly ApiActionParameter gets the
 * current controller's name, so the action receives it without reading the route. After execution,
 * a response whose content declares a content type has its charset set to GBK.
 */
using System.Linq;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;

namespace Dradatec.WebapiRefer
{
    public class ApiActionFilterAttribute : ActionFilterAttribute
    {
        public override void OnActionExecuting(HttpActionContext actionContext)
        {
            // do something before the action executes
            if (actionContext.ActionArguments != null)
            {
                foreach (var item in actionContext.ActionArguments)
                {
                    if (item.Value != null)
                    {
                        // The exact type comparison means an argument of a class derived from
                        // ApiActionParameter is skipped. The assignment changes the argument
                        // object itself, so the action sees the new name.
                        if (item.Value.GetType() == typeof(ApiActionParameter))
                        {
                            ((ApiActionParameter) item.Value).ControllerName =
                                actionContext.ControllerContext.ControllerDescriptor.ControllerName;
                        }
                    }
                }
            }
        }

        public override void OnActionExecuted(HttpActionExecutedContext actionExecutedContext)
        {
            // do something after the action executes
            if (actionExecutedContext.Response != null && actionExecutedContext.Response.Content != null)
            {
                if (actionExecutedContext.Response.Content.Headers.ContentType != null)
                {
                    // Only the charset parameter of the Content-Type header changes; the bytes
                    // already in the content are not re-encoded.
                    actionExecutedContext.Response.Content.Headers.ContentType.CharSet = "GBK";
                }
                var accept = actionExecutedContext.Request.Headers.Accept;
                if (accept != null)
                {
                    var type = accept.FirstOrDefault(x => true);
                }
            }
        }

    }
}
