/*
 * Static member-account helpers: Register checks a CmsMember, hashes its password and inserts it,
 * and a process-wide login URL built from the configured site path can be given a returnUrl query.
 */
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
            // The empty-field check runs before the uniqueness lookup, so an empty name never
            // reaches Find, which filters by an anonymous object holding UserName.
            if (string.IsNullOrEmpty(member.UserName) || string.IsNullOrEmpty(member.Password))
                error = "会员帐号和密码不能为空！";
            else if (new Dradatec.Contents.Modules.CmsMember().Find(new { member.UserName }) != null)
                error = "会员帐号已存在！";
            if (error != null)
                return false;
            // Overwrites the caller's plain password with the Md5Helper output before inserting,
            // so the passed member holds the hashed value afterwards.
            member.Password = global::Util.Security.Md5Helper.Encrypt(member.Password);
            member.DatCreate = DateTime.Now;
            return member.Insert() > 0;
        }

        /// <summary>
        /// 使用登录URL
        /// </summary>
        /// <param name="url"></param>
        public static void UseLoginUrl(string url)
        {
            // Keeps only the text before the first '?', so each call replaces any earlier
            // returnUrl; e.g. "/s/Member/Index?returnUrl=a" with url "b" becomes
            // "/s/Member/Index?returnUrl=b", seen by every later reader.
            LoginUrl = LoginUrl.Split('?')[0] + ($"?returnUrl={url}");
        }
    }
}
