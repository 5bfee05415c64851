/*
 * Maintains project records through a list page, add and edit forms, and JSON save and delete
 * endpoints, all backed by ProjectService. Each form and post first loads the UserCertificate from
 * the session and checks its role code against an action ID from configuration with
 * MisActionRoleService. A refused page request redirects to the Home prompt page with an error
 * type, and a refused post returns success false with a message. Posts set their timestamps on the
 * server before saving.
 */
using System;
using System.Web.Mvc;
using Dradatec.Information.Common;
using Dradatec.Information.Modules;
using Dradatec.Information.Refer;
using Dradatec.Information.Services;

namespace Dradatec.WebFrame.WebUI.Controllers
{
    public class MisProjectController : BaseController
    {
        #region 菜单

        /// <summary>
        /// 列表
        /// </summary>
        /// <returns></returns>
        public ActionResult Index()
        {
            // Every project is listed; the list page itself performs no permission check.
            return View(ProjectService.Instance.GetList(m => true));
        }
        #endregion

        #region 新增

        public ActionResult Add()
        {
            //验证权限
            int actionId = Util.Config.GetInt("ActionIdAdd");
            UserCertificate userCert = (UserCertificate)Session[Constant.UserCertificate];

            if (!MisActionRoleService.Instance.CanExecute(actionId, userCert.roleCode))
            {
                return RedirectToRoute(new { controller = "Home", action = "Prompt", actionType = (int)EnumPromptType.Error, message = "没有权限" });
            }

            return View();
        }

        /// <summary>
        /// 注意数据层采用回滚事务模式，若中途失败需要回滚
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public JsonResult Add(MisProject project)
        {
            UserCertificate userCert = (UserCertificate)Session[Constant.UserCertificate];
            if (!MisActionRoleService.Instance.CanExecute(Util.Config.GetInt("ActionIdAdd"), userCert.roleCode))
            {
                return Json(new { success = false, message = "没有权限" });
            }

            // Both timestamps come from the server clock at save time, replacing whatever the form
            // posted.
            project.DatCreate = DateTime.Now;
            project.UpdateTime = DateTime.Now;

            ProjectService.Instance.Add(project);

            return Json(new { success = true});
        }

        #endregion

        #region 修改

        public ActionResult Update(int id)
        {
            //验证权限
            int actionId = Util.Config.GetInt("ActionIdUpdate");
            UserCertificate userCert = (UserCertificate)Session[Constant.UserCertificate];

            if (!MisActionRoleService.Instance.CanExecute(actionId, userCert.roleCode))
            {
                return RedirectToRoute(new { controller = "Home", action = "Prompt", actionType = (int)EnumPromptType.Error, message = "没有权限" });
            }

            MisProject project = ProjectService.Instance.Get(id);

            // Setting ViewData.Model has the same effect as passing the project to View, so the
            // edit view is typed to MisProject.
            ViewData.Model = project;

            return View();
        }

        [HttpPost]
        public JsonResult Update(MisProject project)
        {
            UserCertificate userCert = (UserCertificate)Session[Constant.UserCertificate];
            if (!MisActionRoleService.Instance.CanExecute(Util.Config.GetInt("ActionIdUpdate"), userCert.roleCode))
            {
                return Json(new { success = false, message = "没有权限" });
            }

            // DatCreate is not touched here, so the creation time stays whatever value the posted
            // project carries.
            project.UpdateTime = DateTime.Now;

            ProjectService.Instance.Modify(project);
            

            return Json(new { success = true });
        }

        #endregion

        #region 删除

        [HttpPost]
        public JsonResult Delete(int id)
        {
            UserCertificate userCert = (UserCertificate)Session[Constant.UserCertificate];
            // Project deletion reuses the ActionIdUpdate setting as its permission check.
            if (!MisActionRoleService.Instance.CanExecute(Util.Config.GetInt("ActionIdUpdate"), userCert.roleCode))
            {
                return Json(new { success = false, message = "没有权限" });
            }

            ProjectService.Instance.Delete(id);

            return Json(new { success = true, message = "删除成功" });
        }
        #endregion
    }
}
