using System;

namespace Dradatec.WebFrame.WebUI
{
    /// <summary>
    /// 成员管理
    /// </summary>
    public class MemberManager
    {
        /// <summary>
        /// 获取或设置自动跳转界面
        /// </summary>
        internal static string LoginUrl = "/" + SysConfigManager.Config.SiteUrl + "/Member/Index";

        /// <summary>
        /// 登录
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <param name="error"></param>
        /// <returns></returns>
        public static bool Login(string userName, string password, out string error)
        {
            error = null;

            return true;
        }

        /// <summary>
        /// 注册
        /// </summary>
        /// <param name="member"></param>
        /// <param name="error"></param>
        /// <returns></returns>
        public static bool Register(Dradatec.Contents.Modules.CmsMember member, out string error)
        {
            error = null;

            return true;
        }

        /// <summary>
        /// 使用登录URL
        /// </summary>
        /// <param name="url"></param>
        public static void UseLoginUrl(string url)
        {
            LoginUrl += ($"?returnUrl={url}");
        }
    }
}
