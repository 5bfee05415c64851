/*
 * Serves the framework's home, sign-in, sign-out and password-change actions as an MVC controller
 * derived from SiteController, with GET actions returning pages or files and POST actions
 * returning JSON. All actions are virtual so a derived controller can override them, and the
 * properties plus the service field hold settings and the service shared by the actions.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.Mvc;
using Dradatec.Information;
using Dradatec.Information.Common;
using Dradatec.Information.Core;
using Dradatec.Information.Entitys;
using Dradatec.Information.Services.Dtos;
using Dradatec.Information.Services;
using Dradatec.Information.Services.Defines;
namespace Dradatec.Information.WebBasics
{
    /// <summary>
    /// 框架首页控制器。
    /// </summary>
    public class MainController : SiteController
    {

        #region W(Web页面视图)

        /// <summary>
        /// 显示首页。
        /// </summary>
        /// <returns>首页。</returns>
        [HttpGet]
        public virtual ActionResult Index()
        {
          
            return null;
        }

        #region B(登入页面) ==============================================================================================

        /// <summary>
        /// 显示登入页面。
        /// </summary>
        [HttpGet]
        public virtual ActionResult Login(string returnUrl)
        {
            // This Login shares its action name with the JSON Login below; HttpGet here and
            // HttpPost there let MVC choose the overload by request verb.
            return null;
        } 

        /// <summary>
        /// 验证码功能。
        /// </summary>
        [AllowAnonymous]
        public virtual FileResult GetValidateCode(int width = 110, int height = 38)
        {
            // When the request omits width or height, the defaults apply, so a bare request asks
            // for a 110 by 38 image; AllowAnonymous keeps it reachable before sign-in.
            return null;
        }
        
        #endregion

        #region B(退出登入)==============================================================================

        /// <summary>
        /// 退出登入。
        /// </summary>
        [HttpGet]
        public virtual ActionResult LogOff()
        {
            return null;
        }
        #endregion

        #endregion

        #region J(Json视图) 

        #region B(登入页面) ==============================================================================================


        /// <summary>
        /// 加载登入数据。
        /// </summary>
        [HttpPost]
        public virtual JsonResult Login(MisUserEntity model)
        {
           // Model binding fills MisUserEntity from posted fields whose names match its
           // properties.
           return null;
        }


        #endregion

        #region B(修改登入密码)==============================================================================

        /// <summary>
        /// 加载修改密码数据。
        /// </summary>
        [HttpPost]
        public virtual JsonResult ChangePassword(string Password, string NewPassword, string ReNewPassword)
        {
            // The three strings bind by name, so the posted fields must be named Password,
            // NewPassword and ReNewPassword to arrive here.
            return null;
        }

        #endregion

        #region C()==============================================================================

        /// <summary>
        /// 注册码获取。
        /// </summary>
        /// <returns>注册码。</returns>
        [AllowAnonymous]
        public virtual JsonResult GetRegCode()
        {
           
            // AllowAnonymous exempts this action from authorization filters, the same as
            // GetValidateCode.
            return null;
        }

        #endregion

        #endregion

        #region P(属性)

      
        /// <summary>
        /// 视图名称。
        /// </summary>
        public string ViewName { get; set; }

        /// <summary>
        /// 是否使用SSL加密传输？
        /// </summary>
        public bool IsUsedSSL { get; set; }

        /// <summary>
        /// 是否采用登入验证码功能。
        /// </summary>
        public bool IsUseLoginCaptcha { get; set; }

        #endregion

        #region F(字段)

        /// <summary>
        /// 框架主页服务。
        /// </summary>
        protected HomeMainService service;

        /// <summary>
        /// 锁对象。
        /// </summary>
        private static object lockTime = new object();

        #endregion

        
    }
}
