/*
 * Calls the public-platform custom-menu API for the account chosen by SetMenu. Each menu call
 * first fetches a new access token, then requests the endpoint against the Weixin.ApiUrl base: GET
 * when there is no body, POST otherwise. Replies are folded into a WxJsonResult whose Resultdata
 * is the JSON text of an inner success or error result.
 */
using System.Configuration;
using System.Net;
using System.Text;
using Dradatec.Weixin.Sdk.Modules;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UtilLs;

namespace Dradatec.Weixin.Sdk.Apis
{
    /// <summary>
    /// 自定义菜单接口:公众平台地址取自设置 Weixin.ApiUrl
    /// </summary>
    public class MenuServices
    {
        Gzh _gzh;

        /// <summary>
        /// 设置要操作的公众号
        /// </summary>
        public void SetMenu(Gzh gzh)
        {
            _gzh = gzh;
        }

        /// <summary>
        /// 取接口凭据:返回 {access_token, expires_in} 或公众平台的错误;未设置公众号为 null
        /// </summary>
        public JsonObject SendRequest()
        {
            if (_gzh == null) return null;
            return new JsonObject(JObject.Parse(Http("cgi-bin/token?grant_type=client_credential&appid=" + WebUtility.UrlEncode(_gzh.AppId) + "&secret=" + WebUtility.UrlEncode(_gzh.AppSecret), null)));
        }

        /// <summary>
        /// 新建一个待编辑的空菜单
        /// </summary>
        public Menu CreateMenu()
        {
            return new Menu { button = new System.Collections.Generic.List<Btn>() };
        }

        /// <summary>
        /// 创建菜单
        /// </summary>
        public WxJsonResult CreateMenu(string menuJson)
        {
            return Call("cgi-bin/menu/create", menuJson, null);
        }

        /// <summary>
        /// 删除菜单
        /// </summary>
        public WxJsonResult RemoveMenu()
        {
            return Call("cgi-bin/menu/delete", null, null);
        }

        /// <summary>
        /// 查询菜单:成功时数据为 {data:{button:[...]}}
        /// </summary>
        public WxJsonResult GetMenu()
        {
            return Call("cgi-bin/menu/get", null, "menu");
        }

        /// <summary>
        /// 带凭据调用接口(取不到凭据时以取凭据的错误作答)。返回的 Resultdata 为本次结果 {IsSuccess, Resultdata} 的 JSON 文本
        /// </summary>
        WxJsonResult Call(string path, string body, string dataName)
        {
            JsonObject tokenReply = SendRequest().NullToDef();
            // The indexer yields plain values, so the token is null whenever the reply has no
            // string access_token. That token reply then becomes the answer.
            var token = tokenReply["access_token"] as string;
            JObject reply = token == null ? tokenReply : JObject.Parse(Http(path + "?access_token=" + WebUtility.UrlEncode(token), body));
            // A reply without errcode counts as success, code 0.
            int code = (int?)reply["errcode"] ?? 0;
            var inner = new WxJsonResult { IsSuccess = code == 0 };
            // On failure the text is the code, a space and errmsg; code 12 with errmsg "x" gives
            // "12 x".
            inner.Resultdata = code == 0 ? (object)new JObject { ["data"] = dataName == null ? reply : reply[dataName] } : code + " " + (string)reply["errmsg"];
            // The inner result's setter turns a JObject into a JsonObject before the whole inner
            // result is serialized.
            return new WxJsonResult { IsSuccess = inner.IsSuccess, Resultdata = JsonConvert.SerializeObject(inner) };
        }

        static string Http(string path, string body)
        {
            using (var client = new WebClient { Encoding = Encoding.UTF8 })
            {
                // TrimEnd lets the base address be set with or without a trailing slash and still
                // join the path with one slash.
                string url = ConfigurationManager.AppSettings["Weixin.ApiUrl"].TrimEnd('/') + "/" + path;
                return body == null ? client.DownloadString(url) : client.UploadString(url, body);
            }
        }
    }
}
