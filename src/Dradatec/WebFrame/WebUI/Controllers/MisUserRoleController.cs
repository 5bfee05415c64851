/*
 * Replaces a user's role assignments from an Ajax post. The caller's role must be allowed the
 * configured update action, and each id in the comma list must parse and pass the project filter.
 * Only then does the stored procedure run and the user's cached rights pages get cleared.
 */
using Util.Mapping;
using Dradatec.Data.Command;
using Dradatec.Information.Refer;
using Dradatec.Information.Modules;
using Dradatec.Information.Common;
using Dradatec.Information.Services;
using Dradatec.Web.Attributes;
using Dradatec.Core.Exceptions;
using System;
using System.Web;
using System.Web.Mvc;
using Dradatec.WebFrame.WebUI.Models;

namespace Dradatec.WebFrame.WebUI.Controllers
{
    public class MisUserRoleController : BaseController
    {
        /// <summary>
        /// Ajax 更新
        /// </summary>
        [HttpPost]
        public JsonResult Update( int id, string idList )
        {
            UserCertificate userCert = (UserCertificate)Session[Constant.UserCertificate];
            // "ActionIdUpdate" is read through the page-layer Util.Config, so a missing or
            // non-integer setting checks action id 0.
            if (!MisActionRoleService.Instance.CanExecute(Util.Config.GetInt("ActionIdUpdate"), userCert.roleCode))
            {
                throw new ApiRuntimeException("没有权限");
            }
            foreach (string value in (idList ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int roleID;
                if (!int.TryParse(value.Trim(), out roleID) || FilterProject<MisRole>(roleID) == null)
                {
                    // 避免跨项目关联
                    throw new ApiRuntimeException("项目ID[" + value + "]无权访问");
                }
            }
            // The raw idList goes to the procedure unchanged; a null or empty list runs no checks
            // above.
            commandBuilder.Excute("Exec UpdateUserRole @Value0,@Value1;", new object[] { idList, id });
            CacheHelper.RemoveRightsPages(id);
            return SucJson();
        }

    }
}
