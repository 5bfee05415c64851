using System;
using System.Web;
using System.Web.Security;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.UI;
using Dradatec.Distributed.Common;
using Dradatec.Application;
using Dradatec.Distributed.BLL;
using Dradatec.Distributed.Entitys;
using Dradatec.Distributed.WebBasics.Logic;

namespace Dradatec.Distributed.WebBasics
{
    /// <summary>
    /// 后台MVC抽象基类
    /// </summary>
    public class BaseController : Controller
    {

        /// <summary>
        /// Private fields are hidden from derived controllers. The protected get-only properties
        /// below can be assigned only inside a BaseController constructor, so subclasses can read
        /// ActionName, ControllerName, AreaName, HttpMethod, ViewPath, CurrentURL and PageSize but
        /// cannot set them.
        /// </summary>
        private int projectId;

        private string actionName;

        private string controllerName;

        private string areaName;

        private string httpMethod;

        private int pageSize;

        private ReturnType returnType;

        private bool isSuperManager;

        private MisUserOnlineEntity userOnline;

        /// <summary>
        /// 当前项目编号
        /// </summary>
        protected int CurrentProjectID { get; set; }

        /// <summary>
        /// 当前Action的名称
        /// </summary>
        protected string ActionName { get; }

        /// <summary>
        /// 当前控制器的名称
        /// </summary>
        protected string ControllerName { get; }

        /// <summary>
        /// 当前路由区域名称
        /// </summary>
        protected string AreaName { get; }

        /// <summary>
        /// Http访问方式
        /// </summary>
        protected string HttpMethod { get; }

        /// <summary>
        /// 页面路径
        /// </summary>
        protected string ViewPath { get; }

        /// <summary>
        /// 请求路径
        /// </summary>
        protected string CurrentURL { get; }

        /// <summary>
        /// 分页的大小
        /// </summary>
        protected int PageSize { get; }

        /// <summary>
        /// 临时消息
        /// </summary>
        protected object TempMssage { get; set; }

        /// <summary>
        /// Action的返回类型
        /// </summary>
        protected ReturnType ActionReturnType { get; set; }


        /// <summary>
        /// 是否是超级管理员
        /// </summary>
        protected bool IsSuperManager
        {
            get
            {
                return isSuperManager;
            }
        }

        /// <summary>
        /// 当前登录用户在线信息
        /// </summary>
        protected MisUserOnlineEntity CurrentUserOnline { get; set; }

        /// <summary>
        /// Private, so derived controllers can neither read nor set this flag.
        /// </summary>
        private bool Handled { get; set; }

        /// <summary>
        /// 写数据库日志信息
        /// </summary>
        /// <param name="logType">日志类型</param>
        /// <param name="logInfo">日志信息</param>
        [Obsolete("后续转微服务时该方法应逐渐消失")]
        protected void WriteDbLogInfo(LogOperType logType, string logInfo)
        {
            
        }

        /// <summary>
        /// 跨域请求设置
        /// </summary>
        protected void SetCrossDomain()
        {
            
        }

        /// <summary>
        /// 异常处理
        /// </summary>
        /// <param name="filterContext"></param>
        protected override void OnException(ExceptionContext filterContext)
        {
            
        }


        /// <summary>
        /// 返回错误结果
        /// </summary>
        /// <param name="message"></param>
        /// <param name="title"></param>
        /// <param name="isRedirectToLogin"></param>
        /// <returns></returns>
        protected ActionResult GetErrorResult(String message, String title = null, bool isRedirectToLogin = false)
        {

            return null;
        }
        
        /// <summary>
        /// 控制器初始化调用
        /// </summary>
        /// <param name="filterContext"></param>
        protected virtual void OnActionExecutingExtend(ActionExecutingContext filterContext)
        {
            
        }

        /// <summary>
        /// 操作初始化
        /// </summary>
        /// <param name="filterContext"></param>
        protected override void OnActionExecuting(ActionExecutingContext filterContext)
        {

        }
    }
}
