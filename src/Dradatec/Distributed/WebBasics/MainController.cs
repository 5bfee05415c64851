/*
 * Serves the main back-office entry actions on top of BaseController: index, login page and AJAX
 * login, log-off, password change and a verification image. Every action is marked AllowAnonymous,
 * so each can be reached without a signed-in user. The two Login overloads share a name and are
 * told apart by HttpGet and HttpPost; the POST one binds its fields into a MisUserEntity. Each
 * action is virtual, so a derived controller can override any of them.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using Dradatec.Application;
using Dradatec.Application.BLL;
using Dradatec.Distributed.BLL;
using Dradatec.Distributed.Common;
using Dradatec.Distributed.Entitys;

namespace Dradatec.Distributed.WebBasics

{
    /// <summary>
    /// 主控制器
    /// </summary>
    public class MainController : BaseController
    {
        private static object lockObject = new object();

        /// <summary>
        /// Public and settable per instance; nothing in this class reads it.
        /// </summary>
        public string ViewName { get; set; }

        /// <summary>
        /// HttpGet limits this action to GET requests; AllowAnonymous lets it run without
        /// authentication.
        /// </summary>
        [HttpGet]
        [AllowAnonymous]
        public virtual ActionResult Index()
        {
            return null;
        }

        /// <summary>
        ///  登录
        /// </summary>
        /// <param name="returnUrl"></param>
        /// <returns></returns>
        [HttpGet]
        [AllowAnonymous]
        public virtual ActionResult Login(string returnUrl)
        {
            return null;
        }

        /// <summary>
        /// Ajax登录操作
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        [AllowAnonymous]
        [HttpPost]
        public virtual JsonResult Login(MisUserEntity model)
        {
            return null;
        }

        /// <summary>
        /// 退出登录
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [AllowAnonymous]
        public virtual ActionResult LogOff()
        {
            return null;
        }

        /// <summary>
        /// 修改密码
        /// </summary>
        /// <param name="Password"></param>
        /// <param name="NewPassword"></param>
        /// <param name="ReNewPassword"></param>
        /// <returns></returns>
        [HttpPost]
        [AllowAnonymous]
        public virtual JsonResult ChangePassword(string Password, string NewPassword, string ReNewPassword)
        {
            return null;
        }

        /// <summary>
        /// 获取验证码
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        [AllowAnonymous]
        public virtual FileResult GetValidateCode(int width = 110, int height = 38)
        {
            return null;
        }
    }

}
