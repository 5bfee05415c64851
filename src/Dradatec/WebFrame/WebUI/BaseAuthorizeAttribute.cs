/*
 * Restricts MVC actions by passing the attribute's Roles string to MemberAuthority.Authorize and
 * letting the action run only when the returned Key equals CommonConfig.True. base.OnAuthorization
 * is never called, so that result alone decides.
 */
using System;
using System.Web.Mvc;
using Dradatec.Information;
using Dradatec.Information.Common;
using Dradatec.Information.XmlContract;
using Dradatec.WebFrame.WebUI.RefContract;

namespace Dradatec.WebFrame.WebUI
{
    /// <summary>
    /// 基类授权特性
    /// </summary>
    public class BaseAuthorizeAttribute : AuthorizeAttribute
    {
        /// <summary>
        /// 授权
        /// </summary>
        /// <param name="filterContext"></param>
        public override void OnAuthorization(AuthorizationContext filterContext)
        {
            if (filterContext == null)
                throw new ArgumentNullException("filterContext");

            KeyValueInfo<string> authorize = MemberAuthority.Authorize(Roles);

            if (authorize.Key == CommonConfig.True)
            {
            }
            else
            {
                // The default AuthorizeAttribute handling sets filterContext.Result to an
                // HttpUnauthorizedResult, which stops the action from running.
                HandleUnauthorizedRequest(filterContext);
            }
        }
    }
}
