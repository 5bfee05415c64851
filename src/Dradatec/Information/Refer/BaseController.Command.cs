/*
 * BaseController 的数据命令部分:当前项目、commandBuilder、事务插入、成功 JSON、按项目过滤。
 * ApiException 把 ApiRuntimeException 的消息作为 {success:false, message} 返回;
 * UserCertificateFilter 在登录验证通过后把用户凭证(含角色)存入会话,供页面读取。
 */
using System;
using System.Linq;
using System.Web.Mvc;
using Dradatec.Data.Command;
using Dradatec.Information.Common;
using Dradatec.Information.Modules;
using Dradatec.Web.Attributes;
using Util.Mapping;
using Util.Service.Entities;

namespace Dradatec.Information.Refer
{
    [ApiException, BaseController.UserCertificateFilter]
    public partial class BaseController
    {
        /// <summary>
        /// 当前项目ID
        /// </summary>
        protected int CurrentProject
        {
            get { return ProjectContext.CurrentID; }
        }

        /// <summary>
        /// 数据命令
        /// </summary>
        protected CommandBuilder commandBuilder { get; } = new CommandBuilder();

        /// <summary>
        /// 在一个事务中执行,全部成功后提交
        /// </summary>
        protected void InsertTrans( Action<CommandTransaction> action )
        {
            // If action throws, the using block disposes the transaction and Commit is never
            // reached, so Commit runs only after action returns normally.
            using ( var t = new CommandTransaction() )
            {
                action( t );
                t.Commit();
            }
        }

        /// <summary>
        /// 操作成功的 JSON
        /// </summary>
        protected JsonResult SucJson( object data = null )
        {
            // success is always true here, and data is null when none is given.
            return Json( new { success = true, message = "操作成功", data = data } );
        }

        /// <summary>
        /// 按主键读取当前项目的记录,不属于当前项目或不存在为null
        /// </summary>
        protected T FilterProject<T>( long id ) where T : BaseMapper<T>, new()
        {
            T model = commandBuilder.LoadByKey<T>( id );
            // ProjectID is looked up by name through reflection, so T needs a public ProjectID
            // property. Its value goes through Convert.ToInt32 before the comparison.
            var project = typeof( T ).GetProperty( "ProjectID" );
            // Example: record 42 of project 3, read while CurrentProject is 5, gives null, the
            // same as a missing record.
            return model != null && Convert.ToInt32( project.GetValue( model, null ) ) == CurrentProject ? model : null;
        }

        /// <summary>
        /// 登录验证通过后把用户凭证存入会话
        /// </summary>
        public class UserCertificateFilter : FilterAttribute, IAuthorizationFilter
        {
            public void OnAuthorization( AuthorizationContext filterContext )
            {
                var controller = filterContext.Controller as BaseController;
                var user = controller == null ? null : controller.CurrentUser;
                var session = filterContext.HttpContext.Session;
                // Nothing is stored when no user was resolved, when there is no session, or when
                // an earlier authorization step already set a Result such as a redirect.
                if ( user == null || session == null || filterContext.Result != null )
                    return;
                // Roles are the RoleID values of the user's MisUserRole rows, joined with commas:
                // roles 2 and 7 give "2,7", and no roles give an empty string.
                var roles = controller.commandBuilder.Select<MisUserRole>().Where( m => m.UserID == user.ID ).Select( m => m.RoleID );
                session[Constant.UserCertificate] = new UserCertificate { UserID = user.ID, roleCode = string.Join( ",", roles ) };
                session[Constant.UserCertificateID] = user.ID;
            }
        }
    }
}
