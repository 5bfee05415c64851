using System.Linq;
using System.Web.Mvc;
using Dradatec.Information.Refer;
using NamespaceHelper = Dradatec.Information.WebBasics.NamespaceHelper;

namespace Dradatec.WebFrame
{
    /// <summary>
    /// 管理后台Area注册类
    /// </summary>
    public class ManageAreaRegistration : AreaRegistration 
    {
        /// <summary>
        /// Area名称
        /// </summary>
        public override string AreaName 
        {
            get 
            {
                return PageHelper.DirectoryManage;
            }
        }
        /// <summary>
        /// 注册Area路由
        /// </summary>
        /// <param name="context">Area上下文对象</param>
        public override void RegisterArea(AreaRegistrationContext context) 
        {
            // The URL prefix is the PageHelper.DirectoryManage path without its outer slashes; the
            // namespaces limit controller lookup to those namespaces.
            context.MapRoute(
                "Manage_default",
                PageHelper.DirectoryManage.Trim('/') + "/{controller}/{action}/{id}",
                new { action = "Index", id = UrlParameter.Optional },
				NamespaceHelper.AreaNamespaces.ToArray()
            );
        }
    }
}
