/*
 * 后台(Admin 区域)控制器用的服务,在 14 模块上经 CommandBuilder / ModuleService 读写。
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using Dradatec.Application;
using Dradatec.Information.Common;
using Dradatec.Information.Entitys;
using Dradatec.Information.Modules;

namespace Dradatec.Information.Services
{
    /// <summary>
    /// 后台首页:登录、退出、锁屏用户
    /// </summary>
    public class HomeMainService
    {
        /// <summary>
        /// 登录:账号不存在或密码错误时 Data 为提示代码;密码错误累计次数
        /// </summary>
        public Task<BaseResult> LoginAsync(MisUserEntity model)
        {
            var result = new BaseResult { Data = "" };
            MisUser user = UserService.Instance.GetModelByAccount((model.UserName ?? "").Trim());
            string error;
            if (user == null)
                result.Data = "UserNotExist";
            else if (user.Password != user.SaltPassword(model.Password ?? ""))
            {
                user.PwdErrorCount++;
                UserService.Instance.Modify(user);
                result.Data = "PasswordError";
            }
            else
            {
                user.PwdErrorCount = 0;
                UserService.Instance.Modify(user);
                user.LoginIp = model.LoginIp;
                if (UserManager.Login(user, out error))
                    result.Success("登录成功");
                else
                    result.Data = error;
            }
            return Task.FromResult(result);
        }

        /// <summary>
        /// 退出:删除在线记录,清除认证票据
        /// </summary>
        public Task<BaseResult> LogOffAsync()
        {
            var identity = HttpContext.Current.User.Identity;
            UserManager.LogOff(identity.IsAuthenticated ? identity.Name : null);
            return Task.FromResult(new BaseResult().Success());
        }

        /// <summary>
        /// 锁屏时的用户:账号与IP
        /// </summary>
        public BaseResult GetRegCode(string account, string ip)
        {
            return new BaseResult { Data = new { account, ip } }.Success();
        }
    }

    public partial class MisLogService
    {
        /// <summary>
        /// 写一条操作日志(登录、退出)
        /// </summary>
        public Task<OperateResult> AddAsync(OperateType type, string message, string actionName = null, MisUserEntity loginModel = null)
        {
            var identity = HttpContext.Current.User.Identity;
            var cert = identity.IsAuthenticated ? UserManager.GetUserCertificate(identity.Name) : null;
            var user = cert == null ? null : UserService.Instance.Get(cert.UserID);
            string oper = loginModel != null ? loginModel.UserName : user == null ? "" : user.UserName;
            Dradatec.WebFrame.LogManager.DbLogWrite(type == OperateType.Login ? "登录" : "退出", message, HttpContext.Current.Request.RawUrl, oper);
            return Task.FromResult(new OperateResult { Successed = true, Data = actionName });
        }
    }

    public partial class MisUserService
    {
        /// <summary>
        /// 修改用户的密码
        /// </summary>
        public object ChangePassword(string userId, string password, string newPassword, string reNewPassword)
        {
            MisUser user = UserService.Instance.Get(Convert.ToInt32(userId));
            if (user == null || string.IsNullOrWhiteSpace(password) || user.SaltPassword(password) != user.Password)
                return new AjaxResult { Message = "原始密码错误" };
            if (string.IsNullOrWhiteSpace(newPassword))
                return new AjaxResult { Message = "新密码错误" };
            if (newPassword != reNewPassword)
                return new AjaxResult { Message = "新密码确认错误" };
            user.Password = newPassword;
            user.UpdateTime = DateTime.Now;
            UserService.Instance.Modify(user);
            return new AjaxResult { Success = true, Message = "密码已经修改，请从新登录" };
        }

        /// <summary>
        /// 用户是否有头像文件(~/{SystemPaths.Root}/{SystemPaths.Platform.Default}/{userId}.png)
        /// </summary>
        public bool GetPortrait(string userId)
        {
            return File.Exists(HttpContext.Current.Server.MapPath("~/" + Dradatec.Application.WebBasics.SystemPaths.Root + "/" + Dradatec.Application.WebBasics.SystemPaths.Platform.Default + "/" + userId + ".png"));
        }
    }

    /// <summary>
    /// 系统维护
    /// </summary>
    public class MisMaintainService
    {
    }
}
