/*
 * Holds the service objects the public platform controller uses and resolves the signed-in user.
 * Each field is a separate BaseService or MenuServices instance created with the controller.
 */
using Dradatec.Information.Common;
using Dradatec.Information.Refer;
using Dradatec.Weixin.Sdk.Apis;
using Dradatec.Weixin.Sdk.Modules;
using UtilLs;

namespace Dradatec.WebFrame.ManageUI.Controllers
{
    /// <summary>
    /// 公众平台管理:所用的服务
    /// </summary>
    public partial class WxsObjectController
    {
        /// <summary>公众平台记录服务</summary>
        readonly BaseService _wxs = new BaseService();
        /// <summary>用户服务</summary>
        readonly BaseService _userServive = new BaseService();
        /// <summary>本地菜单服务</summary>
        readonly BaseService _menuSV = new BaseService();
        /// <summary>公众平台菜单接口</summary>
        readonly MenuServices m_MenuServices = new MenuServices();

        /// <summary>
        /// 当前登录用户(编码为其用户名)
        /// </summary>
        P_User _loginUser
        {
            get
            {
                // Nothing is cached in the controller, so each access re-reads the certificate and
                // the user cache. The getter never returns null, but Code is null when no
                // certificate or cached user is found.
                UserCertificate cert = AuthenticateConfig.AuthenticateUser();
                var user = cert == null ? null : CacheHelper.GetUser(cert.UserID);
                return new P_User { Code = user == null ? null : user.UserName };
            }
        }
    }
}
