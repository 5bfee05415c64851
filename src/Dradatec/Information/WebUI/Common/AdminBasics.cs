/*
 * 后台(Admin 区域)控制器的基础:BaseManageController 在 Dradatec.Information.Refer.BaseController(登录、在线、权限检查)之上
 * 提供系统账号、账号、锁定次数与 PC 日志;LogicValidator 按用户级别拒绝操作;UserContext 读取当前登录用户。
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using Dradatec.Information.Common;
using Dradatec.Information.Modules;
using Dradatec.Information.Refer;
using Dradatec.Information.Services;
using Dradatec.Information.WebBasics;
using Newtonsoft.Json;
using Util.Service.Entities;

namespace Dradatec.Application.WebBasics
{
    /// <summary>
    /// 后台控制器基类
    /// </summary>
    public class BaseManageController : Dradatec.Information.Refer.BaseController
    {
        /// <summary>
        /// 系统账号信息
        /// </summary>
        protected SystemInfo LoginInfo { get { return new SystemInfo(); } }

        /// <summary>
        /// 当前账号
        /// </summary>
        protected string Account { get { return CurrentUser != null ? CurrentUser.UserName : UserContext.IsLogin ? UserContext.Identity().Account() : null; } }

        /// <summary>
        /// 记录客户端(浏览器、系统)日志
        /// </summary>
        protected Task CreateOpenPcLogAsync(string account, string operate, string remark)
        {
            // An empty or null operate is logged as 登录, and a null remark becomes empty. Browser,
            // OS and IP are then appended, each after a space. The raw URL and the account are
            // passed as separate fields.
            Dradatec.WebFrame.LogManager.DbLogWrite(string.IsNullOrEmpty(operate) ? "登录" : operate,
                (remark ?? "") + " " + WebHelper.GetBrowser() + " " + WebHelper.GetOSInfo() + " " + WebHelper.GetIP(), Request.RawUrl, account);
            // The log write has already finished, so the returned task is complete and awaiting it
            // adds no concurrency.
            return Task.FromResult(0);
        }

        /// <summary>
        /// 账号连续输错密码的次数
        /// </summary>
        protected Task<int> GetLockCountAsync(string key)
        {
            var user = UserService.Instance.GetModelByAccount(key);
            // An account with no matching user reports 0 errors rather than failing.
            return Task.FromResult(user == null ? 0 : user.PwdErrorCount);
        }

        /// <summary>
        /// 角色类型的选择项(用户级别)
        /// </summary>
        protected List<SelectListItem> RoleTypeSelectComponent()
        {
            // Offers every UserLevel member as a choice. The edit view of MisRoleController
            // receives this list as roleTypes.
            return SelectComponent<UserLevel>();
        }

        /// <summary>
        /// 定时任务类型的选择项
        /// </summary>
        protected List<SelectListItem> TaskTypeSelectComponent()
        {
            return SelectComponent<Dradatec.Information.Entitys.MisTaskType>();
        }

        static List<SelectListItem> SelectComponent<TEnum>()
        {
            // Text is the member name and Value its integer as a string, in the order
            // Enum.GetValues returns. Unboxing to int needs the enum's underlying type to be int,
            // otherwise the cast throws.
            return Enum.GetValues(typeof(TEnum)).Cast<object>().Select(m => new SelectListItem { Text = m.ToString(), Value = ((int)m).ToString() }).ToList();
        }
    }

    /// <summary>
    /// 按用户级别检查操作权限:SystemAdmin 须为超级管理员,Admin 须为超级管理员或持有角色
    /// </summary>
    public class LogicValidatorAttribute : FilterAttribute, IAuthorizationFilter
    {
        /// <summary>
        /// Set per action on the attribute. Only Admin widens access beyond super managers.
        /// </summary>
        public UserLevel UserLevel { get; set; }

        public void OnAuthorization(AuthorizationContext filterContext)
        {
            // A result set by an earlier filter is kept, so this check never replaces an earlier
            // outcome.
            if (filterContext.Result != null)
                return;
            var user = UserContext.IsLogin ? UserContext.Identity().User : null;
            // && binds tighter than ||. A super manager passes at every level, and at Admin level
            // a user holding at least one role also passes. At any other level only super managers
            // pass, and a user who is not logged in never passes.
            bool allowed = user != null && (CacheHelper.GetRightsPages(user.ID).IsSuperManager
                || UserLevel == UserLevel.Admin && MisUserRoleService.Instance.GetUserRoleByUserID(user.ID).Count > 0);
            // Setting Result stops the action from running. The client receives the failure JSON,
            // which is allowed for GET requests too.
            if (!allowed)
                filterContext.Result = new JsonResult { Data = new AjaxResult { Success = false, Message = "当前用户无此操作权限" }, JsonRequestBehavior = JsonRequestBehavior.AllowGet };
        }
    }

    /// <summary>
    /// 当前登录用户的身份
    /// </summary>
    public class UserIdentity
    {
        public MisUser User { get; set; }
        /// <summary>
        /// Needs User to be set. UserContext builds identities only when a user was found.
        /// </summary>
        public string UserId { get { return User.ID.ToString(); } }
        /// <summary>
        /// Every identity reports tenant 0.
        /// </summary>
        public int TenantId { get { return 0; } }
        public string Account() { return User.UserName; }
    }

    /// <summary>
    /// 当前登录用户(表单认证票据中的身份名)
    /// </summary>
    public static class UserContext
    {
        /// <summary>
        /// Reading this runs the whole lookup chain of Identity again.
        /// </summary>
        public static bool IsLogin { get { return Identity() != null; } }

        public static UserIdentity Identity()
        {
            // No principal, an unauthenticated identity, no certificate for the name, or no cached
            // user for the certificate's UserID each end the chain with null.
            var identity = HttpContext.Current.User == null ? null : HttpContext.Current.User.Identity;
            var cert = identity != null && identity.IsAuthenticated ? UserManager.GetUserCertificate(identity.Name) : null;
            var user = cert == null ? null : CacheHelper.GetUser(cert.UserID);
            return user == null ? null : new UserIdentity { User = user };
        }

        /// <summary>
        /// Expects a logged-in user, since Identity() returns null otherwise.
        /// </summary>
        public static int TenantId() { return Identity().TenantId; }

        /// <summary>
        /// A user counts as the system account when the account name equals SystemInfo's
        /// SystemAccount. Like TenantId, it needs a logged-in user.
        /// </summary>
        public static bool IsSystem() { return Identity().Account() == new SystemInfo().SystemAccount; }

        /// <summary>
        /// 超时时间内有访问的在线记录
        /// </summary>
        public static List<MisUserOnline> OnlineUsers
        {
            // With TimeOutSeconds at 1200, a record last active 19 minutes ago is listed and one
            // active 21 minutes ago is not.
            get { var since = DateTime.Now.AddSeconds(-UserManager.TimeOutSeconds); return UserOnlineService.Instance.GetList(m => m.DatLastTime >= since); }
        }

        /// <summary>
        /// 删除令牌(在线记录的 UserGuid)对应的在线记录
        /// </summary>
        public static Task ClearOnlineUserAsync(string token)
        {
            // A null or empty token deletes nothing.
            if (!string.IsNullOrEmpty(token))
                new MisUserOnline().DeleteByUserGuid(token);
            return Task.FromResult(0);
        }
    }

    /// <summary>
    /// 系统属性(当前项目)与配置
    /// </summary>
    public static class SystemManager
    {
        public class SystemProperty
        {
            public string Title { get; set; }
            public string Footer { get; set; }
            public string LogoDesc { get; set; }
        }

        public static SystemProperty Property
        {
            get
            {
                // A missing current project is replaced by a new MisProject, so the title, footer
                // and logo text take its default values instead of throwing.
                var project = ProjectService.Instance.Get(ProjectContext.CurrentID) ?? new MisProject();
                return new SystemProperty { Title = project.Name, Footer = project.Remark, LogoDesc = project.Version };
            }
        }

        /// <summary>
        /// 当前项目的设置(mis_config)
        /// </summary>
        public static List<Dradatec.Information.Entitys.MisSettingEntity> Config
        {
            // The settings are queried again on every read, and nothing is kept here.
            get { return new MisSettingService().GetList(); }
        }
    }

    /// <summary>
    /// 站点目录
    /// </summary>
    public static class SystemPaths
    {
        public const string Root = "Upload";
        public const string UIRoot = "Content";
        public static class Platform { public const string Default = "Portrait"; }
    }

    /// <summary>
    /// 图形验证码:生成时把验证码存入会话(键为 key,未给时为登录验证码的键)
    /// </summary>
    public class GraphicVerifyCode
    {
        string code;

        public static GraphicVerifyCode Create(string key)
        {
            const string chars = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";
            var bytes = new byte[4];
            using (var rng = new RNGCryptoServiceProvider()) rng.GetBytes(bytes);
            // Each of the four random bytes picks one character by remainder, which gives a
            // four-character code.
            var verify = new GraphicVerifyCode { code = new string(bytes.Select(b => chars[b % chars.Length]).ToArray()) };
            // A null or empty key falls back to LoginHelper.CodeSessionKey, so the code that
            // checks the answer must read the same session key.
            HttpContext.Current.Session[string.IsNullOrEmpty(key) ? LoginHelper.CodeSessionKey : key] = verify.code;
            return verify;
        }

        public Image GetImage(int width, int height)
        {
            // Draws the code stored by Create, so GetImage is only meaningful on an instance that
            // Create returned.
            return Image.FromStream(new MemoryStream(ImageFactory.CreateValidateGraphic(code, width, height)));
        }
    }
}

namespace Dradatec.Information.WebUI.Common
{
    /// <summary>
    /// 后台的提示文字
    /// </summary>
    public static class Resources
    {
        public const string MaxLogin = "密码错误次数过多,账号已锁定";
        /// <summary>
        /// Takes two format arguments, placed one after the other before the trailing text.
        /// </summary>
        public const string NullException = "{0}{1}不存在";
        public const string TargetOperate = "操作对象";
        public const string SystemConfig = "系统配置";
        public const string ParentNotExists = "上级菜单不存在";
    }

    /// <summary>
    /// 登录结果代码对应的提示文字
    /// </summary>
    public static class BrowserResource
    {
        class TextResourceManager : System.Resources.ResourceManager
        {
            static readonly Dictionary<string, string> texts = new Dictionary<string, string>
            {
                { "UserNotExist", "用户名或密码错误" }, { "PasswordError", "用户名或密码错误" }, { "UserLocked", Resources.MaxLogin }
            };

            public override string GetString(string name)
            {
                string text;
                // Any other name gives null, which callers must handle.
                return texts.TryGetValue(name, out text) ? text : null;
            }
        }

        public static System.Resources.ResourceManager ResourceManager { get; } = new TextResourceManager();
    }

    /// <summary>
    /// 字符串与对象的扩展方法
    /// </summary>
    public static class AdminExtensions
    {
        /// <summary>
        /// Whitespace-only counts as empty here, unlike Dradatec.ValueExtensions.IsEmpty, which
        /// checks only null or "".
        /// </summary>
        public static bool IsEmpty(this string value) { return string.IsNullOrWhiteSpace(value); }

        public static bool IsNotEmpty(this string value) { return !string.IsNullOrWhiteSpace(value); }

        public static string FormatWith(this string format, params object[] args) { return string.Format(format, args); }

        public static string ToJson(this object value) { return JsonConvert.SerializeObject(value); }

        public static T Deserialize<T>(this string json) { return JsonConvert.DeserializeObject<T>(json); }

        /// <summary>
        /// Runs at once over the whole sequence, and a null list throws.
        /// </summary>
        public static void Foreach<T>(this IEnumerable<T> list, Action<T> action) { foreach (var item in list) action(item); }
    }
}
