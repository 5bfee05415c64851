/*
 * Resolves the logged-in user for dynamic data modules and validates models for BaseController.
 * CurrentUser authenticates once per controller instance, loads the user's data rights and keeps
 * only the modules that have a matching right, attaching that right to each module.
 * JurisdictionRoles and Modules both expose that same list, while DmsUserRights queries the rights
 * again on each read. OnResultExecuting lets every JsonResult answer GET requests, which covers
 * the JSON that OnException returns for Ajax actions.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web.Mvc;
using Dradatec.Datasource.Common;
using Dradatec.Datasource.Modules;
using Dradatec.Information.Refer;
using Dradatec.Security.SecurityCore;

namespace Dradatec.Information.WebBasics
{
    /// <summary>
    /// 动态模块(数据管理)所用的当前用户、模块角色与数据权限
    /// </summary>
    public abstract partial class BaseController
    {
        DmsUser _dmsUser;

        /// <summary>
        /// 当前登录用户,未登录时为身份验证失败
        /// </summary>
        protected DmsUser CurrentUser
        {
            get
            {
                // Cached in _dmsUser after the first successful build, so authentication and the
                // rights query run once per controller instance.
                if (_dmsUser == null)
                {
                    var cert = AuthenticateConfig.AuthenticateUser();
                    // A missing certificate or a UserID of 0 or less throws
                    // BaseAuthenticationException, which OnException of this class answers with
                    // the authentication-failure view and status 200.
                    if (cert == null || cert.UserID <= 0)
                        throw new BaseAuthenticationException("用户身份验证失败");
                    var rights = new DmsUserRightsBLL().GetRightsByUserID(cert.UserID);
                    // The Search predicate assigns each module's Rights to the user's right with
                    // the same ModuleID and keeps the module only when one was found; with rights
                    // for modules 3 and 7, only those two modules are returned. OrganizationID is
                    // left at 0.
                    _dmsUser = new DmsUser { UserID = cert.UserID, JurisdictionRoles = new DmsModuleBll().Search(m => (m.Rights = rights.Find(r => r.ModuleID == m.ModuleID)) != null) };
                }
                return _dmsUser;
            }
        }

        /// <summary>
        /// 当前用户的模块角色
        /// </summary>
        protected List<ModuleItem> JurisdictionRoles { get { return CurrentUser.JurisdictionRoles; } }

        /// <summary>
        /// 当前用户可用的模块
        /// </summary>
        protected List<ModuleItem> Modules { get { return CurrentUser.JurisdictionRoles; } }

        /// <summary>
        /// 当前用户的数据权限
        /// </summary>
        protected List<Dradatec.Datasource.Modules.DmsUserRights> DmsUserRights { get { return new DmsUserRightsBLL().GetRightsByUserID(CurrentUser.UserID); } }

        /// <summary>
        /// 验证模型的数据注解,返回第一条错误(无错误为null)
        /// </summary>
        protected string Validate(object model)
        {
            var results = new List<ValidationResult>();
            // validateAllProperties is true, so every attribute rule on the properties is checked,
            // not only Required; only the first message is returned.
            Validator.TryValidateObject(model, new ValidationContext(model, null, null), results, true);
            return results.Select(r => r.ErrorMessage).FirstOrDefault();
        }

        /// <summary>
        /// 未声明谓词的动作在 GET 时也回答其 JSON(拒绝信息)
        /// </summary>
        protected override void OnResultExecuting(ResultExecutingContext filterContext)
        {
            var json = filterContext.Result as JsonResult;
            // Without AllowGet MVC refuses to write a JsonResult for a GET request; this sets it
            // on every JSON result, including those that OnException builds.
            if (json != null) json.JsonRequestBehavior = JsonRequestBehavior.AllowGet;
            base.OnResultExecuting(filterContext);
        }
    }

    /// <summary>
    /// 当前用户
    /// </summary>
    public class DmsUser
    {
        public int UserID { get; set; }
        public int ID { get { return UserID; } }
        /// <summary>所属组织(没有组织表时为0)</summary>
        public long OrganizationID { get; set; }
        public List<ModuleItem> JurisdictionRoles { get; set; }
    }
}
