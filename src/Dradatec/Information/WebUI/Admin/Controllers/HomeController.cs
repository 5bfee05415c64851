/*
 * Renders the admin home, login and frame pages, handles login and logout, and serves captcha
 * images, the online count, manual downloads and two self-contained HTML pages built as strings.
 * Login POST checks the configured system account first, then the per-user lock count, then
 * HomeMainService.LoginAsync. Every attempt not refused by the lock count is written to
 * MisLogService and, when that write succeeds, to the open-PC log before the JSON is returned.
 * Every action except ChangePassword is marked AllowAnonymous; ChangePassword is limited to system
 * admins by LogicValidator.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using Dradatec.Information.Entitys;
using Dradatec.Information.Services;
using Dradatec.Information.Common;
using Dradatec.Application.WebBasics;
using Dradatec.Application;
using Util;
using Util.Common;
using Dradatec.Information.WebUI.Common;

namespace Dradatec.Information.WebUI.Admin.Controllers {
    /// <summary>
    /// 后台首页
    /// </summary>
    public class HomeController : BaseManageController {
        /// <summary>
        /// 首页应用服务
        /// </summary>
        protected HomeMainService service = new HomeMainService();

        /// <summary>
        /// 首页
        /// </summary>
        [HttpGet]
        [AllowAnonymous]
        public ActionResult Index() {
            // Title, footer and logo text are read from SystemManager.Property on each request.
            ViewBag.Title = SystemManager.Property.Title;
            ViewBag.Footer = SystemManager.Property.Footer;
            // Authority is the host plus the port when the port is not the scheme's default, e.g.
            // localhost:8080.
            ViewBag.Request = new { Host = Request.Url.Authority };
            ViewBag.LogoDesc = SystemManager.Property.LogoDesc;

            return View();
        }

        /// <summary>
        /// 登录
        /// </summary>
        [AllowAnonymous]
        [HttpGet]
        public ActionResult Login(string returnUrl) {
            ViewBag.Title = SystemManager.Property.Title;
            ViewBag.Footer = SystemManager.Property.Footer;
            // returnUrl is only passed on to the view.
            ViewBag.ReturnUrl = returnUrl;
            ViewBag.LogoDesc = SystemManager.Property.LogoDesc;
            // The login page always gets an empty phone number.
            ViewBag.PhoneNumber = "";
            return View();
        }

        /// <summary>
        /// 登录
        /// </summary>
        [AllowAnonymous]
        [HttpPost]
        public async Task<JsonResult> Login(MisUserEntity model) {
            var result = new BaseResult();
            SystemInfo info = null;
            // A missing model returns an error before any lookup or logging.
            if (model == null) {
                return Json(result.Error("请设置登录信息"));
            }

            // A posted LoginIp is kept; the client address from the request is used only when it
            // is empty.
            if (model.LoginIp.IsEmpty()) {
                model.LoginIp = Request.UserHostAddress;
            }

            // LoginInfo supplies the system account name, its password and the password value used
            // for the actual login.
            info = LoginInfo;
            // Credentials equal to the configured system account log in directly and skip both the
            // lock count and HomeMainService.
            if (model.UserName == info.SystemAccount && model.Password == info.SystemPassword) {
                info.IsSystem = true;
                // The typed password is replaced by info.Password before UserManager.LoginAsync,
                // so the login call receives the stored value rather than the input.
                model.Password = info.Password;
                await new UserManager().LoginAsync(Account, model);
                //添加登录日志
                var systemLogService = new MisLogService();
                var systemLogResult =
                    await systemLogService.AddAsync(OperateType.Login, "登录成功", actionName: "登录", loginModel: model);
                // The user is already logged in at this point; a failed log write returns the log
                // result in place of the success result.
                if (systemLogResult.Successed == false) {
                    return Json(systemLogResult);
                }
                // The login's open-PC log entry is written with empty values for the last two
                // arguments.
                await CreateOpenPcLogAsync(model.UserName, "", "");

                return Json(result.Success());
            }

            string key = model.UserName;
            var attempts = await GetLockCountAsync(key);
            // Lock counts are kept per user name; at 5 or more the attempt is refused with the
            // MaxLogin resource before the service is called or anything is logged.
            if (attempts >= 5) {
                return Json(result.Error(Resources.MaxLogin));
            }

            // The service's result replaces the empty one; its OK flag decides the log text and
            // whether Data is read as an error key.
            result = await service.LoginAsync(model);
            //添加登录日志
            var logService = new MisLogService();
            // Successful and failed attempts are both logged, with loginModel carrying the user
            // name and the IP set above.
            var logResult = await logService.AddAsync(OperateType.Login,
                result.OK ? "登录成功" : "登录失败", actionName: "登录", loginModel: model);
            // If logging fails, its result goes back instead, even when the login itself
            // succeeded.
            if (logResult.Successed == false) {
                return Json(logResult);
            }

            await CreateOpenPcLogAsync(model.UserName, "", "");

            if (result.OK) {
                return Json(result);
            }
            // On failure Data holds a resource key and has to be non-null because ToString is
            // called on it; a key with an entry in BrowserResource becomes that text, and a key
            // without one becomes an empty message.
            var resourceKey = result.Data.ToString();
            if (resourceKey.IsNotEmpty()) {
                return Json(
                    result.Error(BrowserResource.ResourceManager.GetString(result.Data.ToString()) ?? ""));
            }
            else {
                // Reached only when Data's text is empty, so Message is set to that empty text.
                result.Message = result.Data.ToString();
            }

            return Json(result);
        }

        /// <summary>
        /// 注销
        /// </summary>
        [HttpGet]
        [AllowAnonymous]
        public async Task<ActionResult> LogOff() {
            // With no login there is nothing to clear, so the user goes straight to the login
            // page.
            if (UserContext.IsLogin == false) {
                return RedirectToAction("Login");
            }

            // The account is read before the online entry is cleared and is used for the exit log
            // at the end.
            var account = UserContext.Identity().Account();
            // A missing login-token cookie gives a null token through ?. rather than throwing.
            var token = Request.Cookies["RALLADOR_EVTENIX_LOGIN_TOKEN"]?.Value;
            await UserContext.ClearOnlineUserAsync(token);
            //记录日志
            var result = await service.LogOffAsync();
            //添加日志
            var logService = new MisLogService();
            // The log text follows LogOffAsync's OK flag, but the redirect below happens either
            // way.
            await logService.AddAsync(OperateType.LogOff,
                result.OK ? "安全退出成功" : "安全退出失败", actionName: "安全退出");
            //退出日志
            await CreateOpenPcLogAsync(account, "退出", "退出");
            return RedirectToAction("Login", "Home");

        }

        #region 用户资料

        /// <summary>
        /// 修改密码
        /// </summary>
        [HttpPost]
        [LogicValidator(UserLevel = UserLevel.SystemAdmin)]
        public JsonResult ChangePassword(string password, string newPassword, string reNewPassword) {
            // The current user's id is passed with the old password, the new one and its repeat;
            // MisUserService decides the outcome, which is returned as JSON.
            return Json(new MisUserService().ChangePassword(UserContext.Identity().UserId, password, newPassword, reNewPassword));
        }


        #endregion

        #region 验证码
        /// <summary>
        /// 获取验证码图片
        /// </summary>
        [AllowAnonymous]
        [HttpGet]
        public FileResult GetValidateCode(string key, int width = 110, int height = 38) {
            // The key given by the client is passed to GraphicVerifyCode.Create; width and height
            // default to 110 by 38.
            var graphicVerifyCode = GraphicVerifyCode.Create(key);
            var image = graphicVerifyCode.GetImage(width, height);
            var stream = new MemoryStream();
            // The image is encoded as PNG to match the content type below.
            image.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
            // Save leaves the position at the end; rewinding lets FileStreamResult copy the whole
            // image instead of zero bytes, and FileStreamResult disposes the stream after writing.
            stream.Seek(0, SeekOrigin.Begin);
            // FileDownloadName makes the response an attachment named VerifyCode.png.
            return new FileStreamResult(stream, "image/png") {
                FileDownloadName = "VerifyCode.png"
            };
        }
        #endregion

        #region 锁屏
        /// <summary>
        /// 获取锁屏时的用户
        /// </summary>
        [AllowAnonymous]
        public JsonResult GetRegCode() {
            // AllowGet is passed explicitly, so the JSON is returned to GET requests; the account
            // and client IP are handed to the service.
            return Json(service.GetRegCode(
                UserContext.Identity().Account(), Request.UserHostAddress), JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region 左侧主框架
        /// <summary>
        /// 主框架
        /// </summary>
        [HttpGet]
        [AllowAnonymous]
        public ActionResult Master() {
            //用户菜单
            string userId=UserContext.Identity().UserId;
            // System accounts use the fixed id admin for both the portrait check and the file
            // name.
            if(UserContext.IsSystem()){
                userId="admin";
            }
            // With userId admin and an existing portrait, photoUrl is
            // ~/{Root}/{Platform.Default}/admin.png; otherwise it is the shared default avatar
            // under the UI root.
            ViewBag.UserInfo = new {
                //头像
                photoUrl = new MisUserService().GetPortrait(userId)
                    ? $"~/{SystemPaths.Root}/{SystemPaths.Platform.Default}/{userId}.png"
                    : $"~/{SystemPaths.UIRoot}/Images/_Static/avatar_default.jpg",
                account=UserContext.Identity().Account()
            };
            return View();
        }
        #endregion

        #region 当前登录人数
        /// <summary>
        /// 当前登录用户数量
        /// </summary>
        [HttpGet]
        [AllowAnonymous]
        public JsonResult LoginedCount() {
            // Data is the current count of UserContext.OnlineUsers, and Successed is always true.
            return Json(new OperateResult() {
                Successed = true,
                Data = UserContext.OnlineUsers.Count
            }, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region 修改密码

        /// <summary>
        /// 修改密码页面
        /// </summary>
        [HttpGet]
        [AllowAnonymous]
        public ContentResult ModifyPassword(string token) {
            // The whole page is assembled as a string and returned without a Razor view or layout.
            var content = new StringBuilder();
            content.AppendLine("<!DOCTYPE html>");
            content.AppendLine("<html>");
            content.AppendLine("<head>");
            content.AppendLine("<link rel=\"stylesheet\" type=\"text/css\" href=\"/lib/layuiadmin/layui/css/layui.css\" media=\"all\">");
            content.AppendLine("<link rel=\"stylesheet\" href=\"/css/acrylic.css\">");
            content.AppendLine("<meta charset=\"utf-8\">");
            content.AppendLine("<title>修改密码</title>");
            content.AppendLine("</head>");
            content.AppendLine("<body>");
            content.AppendLine();
            // Element ids on this page share the LAY-User-Back-ModifyPassword prefix that the
            // script below uses as the module name.
            content.AppendLine("<div class=\"layui-form\" lay-filter=\"filterModifyPasswordForm\" style=\"height:100%;background:#67a245;padding:30px;\">");
            content.AppendLine("    <fieldset class=\"layui-elem-field layui-field-title\">");
            content.AppendLine("        <legend>修改密码</legend>");
            content.AppendLine("    </fieldset>");
            content.AppendLine("    <div class=\"layui-form-item\">");
            content.AppendLine("        <label class=\"layui-form-label\">账号</label>");
            content.AppendLine("        <div class=\"layui-input-inline\">");
            // The account field is empty and read-only in this markup.
            content.AppendLine("            <input type=\"text\" id=\"LAY-User-Back-ModifyPassword-UserName\" name=\"username\" value=\"\" required lay-verify=\"required\" autocomplete=\"off\" readonly=\"readonly\" class=\"layui-input\">");
            content.AppendLine("        </div>");
            content.AppendLine("    </div>");
            content.AppendLine("    <div class=\"layui-form-item\">");
            content.AppendLine("        <label class=\"layui-form-label\">旧密码</label>");
            content.AppendLine("        <div class=\"layui-input-inline\">");
            content.AppendLine("            <input type=\"password\" name=\"passwordold\" placeholder=\"\" lay-verify=\"pass\" autocomplete=\"off\" class=\"layui-input\">");
            content.AppendLine("        </div>");
            content.AppendLine("    </div>");
            content.AppendLine("    <div class=\"layui-form-item\">");
            content.AppendLine("        <label class=\"layui-form-label\">新密码</label>");
            content.AppendLine("        <div class=\"layui-input-inline\">");
            content.AppendLine("            <input type=\"password\" name=\"passwordnew\" placeholder=\"6-16位字符，包含数字和字母\" lay-verify=\"pass\" autocomplete=\"off\" class=\"layui-input\">");
            content.AppendLine("        </div>");
            content.AppendLine("    </div>");
            content.AppendLine("    <div class=\"layui-form-item\">");
            content.AppendLine("        <label class=\"layui-form-label\">确认密码</label>");
            content.AppendLine("        <div class=\"layui-input-inline\">");
            content.AppendLine("            <input type=\"password\" name=\"passwordnew2\" placeholder=\"\" lay-verify=\"repass\" autocomplete=\"off\" class=\"layui-input\">");
            content.AppendLine("        </div>");
            content.AppendLine("    </div>");
            content.AppendLine("    <div class=\"layui-form-item\">");
            content.AppendLine("        <label class=\"layui-form-label\"></label>");
            content.AppendLine("        <div class=\"layui-input-block\">");
            // The captcha image comes from a separate handler path, not from GetValidateCode in
            // this controller.
            content.AppendLine("            <img id='LAY-User-Back-ModifyPassword-validateCode' src='/general/gethandlercode.html/LoginValidateCode' style=\"margin:5px 10px 0px 0px;cursor:pointer;vertical-align: top;border-radius: 10px;\" align=\"absmiddle\" />");
            content.AppendLine("            <button type=\"button\" class=\"layui-btn layui-btn-primary\" id=\"LAY-User-Back-ModifyPassword-reloadValidateCode\">刷新验证码</button>");
            content.AppendLine("        </div>");
            content.AppendLine("     </div>");
            content.AppendLine("    <div class=\"layui-form-item\">");
            content.AppendLine("        <label class=\"layui-form-label\" id=\"LAY-User-Back-ModifyPassword-securityLevel\"></label>");
            content.AppendLine("        <div class=\"layui-input-inline\">");
            content.AppendLine("            <input type=\"text\" id=\"LAY-User-Back-ModifyPassword-validateCodePut\" value=\"\" lay-verify=\"required\" placeholder=\"请输入计算结果\" autocomplete=\"off\" class=\"layui-input\" style=\"width: 140px;\">");
            content.AppendLine("        </div>");
            content.AppendLine("        <div class=\"layui-input-inline login-logo\">");
            content.AppendLine("            <iconpark-icon name=\"aes-encrypt\" title=\"AES加密传输\"></iconpark-icon>");
            content.AppendLine("        </div>");
            content.AppendLine("    </div>");
            content.AppendLine();
            content.AppendLine("    <div class=\"layui-form-item\">");
            content.AppendLine("        <label class=\"layui-form-label\"></label>");
            content.AppendLine("        <div class=\"layui-input-inline\"> ");
            content.AppendLine("            <button class=\"layui-btn\" lay-submit lay-filter=\"submitModifyPasswordForm\">修改密码</button>");
            content.AppendLine("        </div>");
            content.AppendLine("    </div>");
            content.AppendLine("</div>");
            content.AppendLine();
            // layui, its config and its extensions load first, then the util scripts and jQuery,
            // before the inline script that declares the page variables.
            content.AppendLine("<script type=\"text/javascript\" src=\"/lib/layuiadmin/layui/layui.js\" charset=\"utf-8\"></script>");
            content.AppendLine("<script type=\"text/javascript\" src=\"/lib/layuiadmin/layui.type.config.js\" charset=\"utf-8\"></script>");
            content.AppendLine("<script type=\"text/javascript\" src=\"/lib/layuiadmin/layui.ext.js\" charset=\"utf-8\"></script>");
            content.AppendLine("<script src=\"/util/basics/jsonext.js\" charset=\"utf-8\"></script>");
            content.AppendLine("<script src=\"/util/basics/enumsource.js\" charset=\"utf-8\"></script>");
            content.AppendLine("<script src=\"/util/basics/util.js\" charset=\"utf-8\"></script>");
            content.AppendLine("<script src=\"/util/basics/util-prototype.js\" charset=\"utf-8\"></script>");
            content.AppendLine("<script src=\"/util/common/jquery-2.2.3.min.js\" charset=\"utf-8\"></script>");
            content.AppendLine();
            content.AppendLine("<script type=\"text/javascript\">");
            // Page-level globals for the loaded module: form action, function id, watermark flag
            // and, below, the token.
            content.AppendLine("var flowId=50, customInfo = {}, originalUrl=\"/System/Default\", formAction=\"/organize/UC/SystemUserInfoForm\", functionId=\"ModifyPassword\",");
            content.Append("useFormWatermark=1, organizeId=-1, departmentId=0, groupId=0, patternId=0, token=\"");
            // The token is escaped for a double-quoted JavaScript string, so a token a"b is
            // written as a\"b; a null token becomes an empty string.
            content.Append(HttpUtility.JavaScriptStringEncode(token ?? ""));
            content.AppendLine("\", itemParameter={}, multipleLayerName=\"LAY-User-Back-ModifyPassword\";");
            content.AppendLine("	require([\"root\", \"contextPath\"],function () {");
            // waitSeconds 0 turns off the RequireJS load timeout, and urlArgs appends a fixed
            // version query to every module URL.
            content.AppendLine("		requirejs.config({ waitSeconds: 0, urlArgs: \"version=20230724002436\", paths: {");
            // Maps the module name to its script under /modules/Admin/System/User.
            content.AppendLine("			\"LAY-User-Back-ModifyPassword\": \"/modules/Admin/System/User/ModifyPassword\"\r\n		}});");
            content.AppendLine("	});");
            content.AppendLine("</script>");
            // evenbetter.js is loaded before the second inline script, which points
            // urlParameter.EvenBetter at its folder and calls evenBetter.define.
            content.AppendLine("<script type=\"text/javascript\" src=\"/util/evenbetter/evenbetter.js\" charset=\"utf-8\"></script>");
            content.AppendLine("<script>");
            // This block runs once the urlparameter module is available.
            content.AppendLine("require([\"urlparameter\"],function(){");
            content.AppendLine("	urlParameter.EvenBetter=\"/util/evenbetter/\";");
            content.AppendLine("	evenBetter.define();");
            content.AppendLine();
            // For the single module name: if layui has not registered it yet, it is loaded with
            // layui.use; if it is already present, it receives onCallMessage with messageId 0
            // instead of being loaded again.
            content.AppendLine("	layui.each([\"LAY-User-Back-ModifyPassword\"],function(k,v){");
            content.AppendLine("		var rel=layui[v];");
            content.AppendLine("		if (rel == undefined) {");
            content.AppendLine("			layui.config({");
            content.AppendLine("				base: \"/\"});");
            content.AppendLine("			layui.use(v);");
            content.AppendLine("		}");
            content.AppendLine("		else {");
            content.AppendLine("			layui.config({");
            content.AppendLine("				base: \"/\"});");
            content.AppendLine("			rel.onCallMessage({messageId:0});");
            content.AppendLine("		}");
            content.AppendLine("	});");
            content.AppendLine("});");
            content.AppendLine("	var defaultFn= function(){};");
            content.AppendLine("</script>");
            content.AppendLine("<script type=\"text/javascript\" src=\"/util/evenbetter/evenbetter.js\" charset=\"utf-8\"></script>");
            content.AppendLine();
            content.AppendLine("</body>");
            content.AppendLine("</html>");

            // Returned as text/html; the page's meta tag declares utf-8.
            return new ContentResult {
                Content = content.ToString(),
                ContentType = "text/html"
            };
        }
        #endregion

        #region 日志
        /// <summary>
        /// 删除日志
        /// </summary>
        [HttpGet]
        [AllowAnonymous]
        public ContentResult DeleteLogs(string token, string idList = null) {
            // Same page structure as ModifyPassword, with two date fields and the DeleteLogs
            // module instead of the password form.
            var content = new StringBuilder();
            content.AppendLine("<!DOCTYPE html>");
            content.AppendLine("<html>");
            content.AppendLine("<head>");
            content.AppendLine("<link rel=\"stylesheet\" type=\"text/css\" href=\"/lib/layuiadmin/layui/css/layui.css\" media=\"all\">");
            content.AppendLine("<link rel=\"stylesheet\" href=\"/css/acrylic.css\">");
            content.AppendLine("<meta charset=\"utf-8\">");
            content.AppendLine("<title>日志清理器</title>");
            content.AppendLine("</head>");
            content.AppendLine("<body>");
            content.AppendLine();
            content.AppendLine("<div class=\"layui-form\" lay-filter=\"filterTableForm\" style=\"height:100%;background:#67a245;padding:30px;\">");
            content.AppendLine("    <fieldset class=\"layui-elem-field layui-field-title\">");
            content.AppendLine("        <legend>删除系统的日志</legend>");
            content.AppendLine("    </fieldset>");
            content.AppendLine("    <div class=\"layui-form-item\">");
            content.AppendLine("        <label class=\"layui-form-label\">开始<br/>日期</label>");
            content.AppendLine("        <div class=\"layui-input-inline\">");
            // A laydate picker is rendered on the field each time it is clicked; its done callback
            // writes the chosen date into the field and blurs the element.
            content.AppendLine("            <input type=\"text\" name=\"cs-date1\" value=\"\" required lay-verify=\"date1\" placeholder=\"开始日期\" autocomplete=\"off\" class=\"layui-input\" onclick=\"layui.laydate.render({elem : this,trigger : 'click',done : function(a) {this.value = a;$(this.elem).blur();}});\">");
            content.AppendLine("        </div>");
            content.AppendLine("    </div>");
            content.AppendLine("    <div class=\"layui-form-item\">");
            content.AppendLine("        <label class=\"layui-form-label\">结束<br/>日期</label>");
            content.AppendLine("        <div class=\"layui-input-inline\">");
            content.AppendLine("            <input type=\"text\" name=\"cs-date2\" value=\"\" required lay-verify=\"date2\" placeholder=\"结束日期\" autocomplete=\"off\" class=\"layui-input\" onclick=\"layui.laydate.render({elem : this,trigger : 'click',done : function(a) {this.value = a;$(this.elem).blur();}});\">");
            content.AppendLine("        </div>");
            content.AppendLine("    </div>");
            content.AppendLine("    <div class=\"layui-form-item\">");
            content.AppendLine("        <label class=\"layui-form-label\"></label>");
            content.AppendLine("        <div class=\"layui-input-inline\">");
            content.AppendLine("            <button class=\"layui-btn\" lay-submit lay-filter=\"submit\">删除日志</button>");
            content.AppendLine("        </div>");
            content.AppendLine("    </div>");
            content.AppendLine("</div>");
            content.AppendLine();
            content.AppendLine("<script type=\"text/javascript\" src=\"/lib/layuiadmin/layui/layui.js\" charset=\"utf-8\"></script>");
            content.AppendLine("<script type=\"text/javascript\" src=\"/lib/layuiadmin/layui.type.config.js\" charset=\"utf-8\"></script>");
            content.AppendLine("<script type=\"text/javascript\" src=\"/lib/layuiadmin/layui.ext.js\" charset=\"utf-8\"></script>");
            content.AppendLine("<script src=\"/util/basics/jsonext.js\" charset=\"utf-8\"></script>");
            content.AppendLine("<script src=\"/util/basics/enumsource.js\" charset=\"utf-8\"></script>");
            content.AppendLine("<script src=\"/util/basics/util.js\" charset=\"utf-8\"></script>");
            content.AppendLine("<script src=\"/util/basics/util-prototype.js\" charset=\"utf-8\"></script>");
            content.AppendLine("<script src=\"/util/common/border-radius.js\" charset=\"utf-8\"></script>");
            content.AppendLine("<script src=\"/util/common/jquery-2.2.3.min.js\" charset=\"utf-8\"></script>");
            content.AppendLine();
            content.AppendLine("<script type=\"text/javascript\">");
            // formAction points the module at the log delete endpoint; the other globals match the
            // password page.
            content.AppendLine("var flowId=50, customInfo = {}, originalUrl=\"/System/Default\", formAction=\"/maintainlogs/SystemLogsForm/Delete1\", functionId=\"DeleteLogs\",");
            content.Append("useFormWatermark=1, organizeId=-1, departmentId=0, groupId=0, patternId=0, token=\"");
            // Same escaping as the password page: quotes and backslashes in the token are escaped,
            // and a null token becomes empty.
            content.Append(HttpUtility.JavaScriptStringEncode(token ?? ""));
            content.AppendLine("\", itemParameter={}, multipleLayerName=\"DeleteLogs\";");
            content.AppendLine("	require([\"root\", \"contextPath\"],function () {");
            content.AppendLine("		requirejs.config({ waitSeconds: 0, urlArgs: \"version=20230724002436\", paths: {");
            content.AppendLine("			\"DeleteLogs\": \"/modules/Admin/System/deleteLogs\"\r\n		}});");
            content.AppendLine("	});");
            content.AppendLine("</script>");
            content.AppendLine("<script type=\"text/javascript\" src=\"/util/evenbetter/evenbetter.js\" charset=\"utf-8\"></script>");
            content.AppendLine("<script>");
            content.AppendLine("require([\"urlparameter\"],function(){");
            content.AppendLine("	urlParameter.EvenBetter=\"/util/evenbetter/\";");
            content.AppendLine("	evenBetter.define();");
            content.AppendLine();
            // Same loader logic as the password page, for the DeleteLogs module.
            content.AppendLine("	layui.each([\"DeleteLogs\"],function(k,v){");
            content.AppendLine("		var rel=layui[v];");
            content.AppendLine("		if (rel == undefined) {");
            content.AppendLine("			layui.config({");
            content.AppendLine("				base: \"/\"});");
            content.AppendLine("			layui.use(v);");
            content.AppendLine("		}");
            content.AppendLine("		else {");
            content.AppendLine("			layui.config({");
            content.AppendLine("				base: \"/\"});");
            content.AppendLine("			rel.onCallMessage({messageId:0});");
            content.AppendLine("		}");
            content.AppendLine("	});");
            content.AppendLine("});");
            content.AppendLine("	var defaultFn= function(){};");
            content.AppendLine("</script>");
            content.AppendLine("<script type=\"text/javascript\" src=\"/util/evenbetter/evenbetter.js\" charset=\"utf-8\"></script>");
            content.AppendLine();
            content.AppendLine("</body>");
            content.AppendLine("</html>");

            return new ContentResult {
                Content = content.ToString(),
                ContentType = "text/html"
            };
        }
        #endregion

        #region 手册
        /// <summary>
        /// 资料下载
        /// </summary>
        [HttpGet]
        [AllowAnonymous]
        public ActionResult Download(string token, string file) {
            // Path.GetFileName keeps only the last segment, so file a/b/guide.pdf opens
            // manuscript\guide.pdf under the application root, and a missing file makes
            // FileMode.Open throw FileNotFoundException. FileShare.Read lets other readers open
            // the file at the same time. FileDownloadName still uses the file parameter as given,
            // and FileStreamResult disposes the stream after writing.
            return new FileStreamResult(
                new FileStream(Request.PhysicalApplicationPath +
                                       $@"manuscript\{Path.GetFileName(file)}",
                               FileMode.Open, FileAccess.Read, FileShare.Read), "application/octet-stream") {
                FileDownloadName = file
            };
        }
        #endregion

    }
}
