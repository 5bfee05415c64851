using System.Collections.Generic;
using System.Web;
using Newtonsoft.Json;
using System.Collections;

namespace Dradatec.WebFrame.WebUI.QqOpenOAuth
{
    /// <summary>
    /// QQ帮助类
    /// </summary>
    public class QqOAuthHelper
    {
        /// <summary>
        ///  使用Authorization_Code获取Access_Token
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public static Dictionary<string, object> get_access_token(string app_id, string app_key, string return_uri, string code, string state)
        {
            return null;
        }

        /// <summary>
        /// 使用Access Token来获取用户的OpenID
        /// </summary>
        /// <param name="access_token"></param>
        /// <returns></returns>
        public static IDictionary<string, object> get_open_id(string access_token)
        {
            return null;
        }

        /// <summary>
        /// 根据用户的open_id，获取用户的基本资料
        /// </summary>
        /// <param name="access_token"></param>
        /// <param name="open_id"></param>
        /// <returns></returns>
        public static IDictionary<string, object> get_user_info(string app_id, string access_token, string open_id)
        {
            return null;

        }

        /// <summary>
        /// 一步获得 openid与userinfo
        /// </summary>
        /// <param name="access_token"></param>
        public static IDictionary<string, object> get_info(string app_id, string access_token, string open_id)
        {
            return null;
        }
    }
}
