using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Dradatec.Weixin.Sdk
{
    /// <summary>
    /// 公众平台接口调用结果
    /// </summary>
    public class WxJsonResult
    {
        object _resultdata;

        /// <summary>
        /// 是否成功(公众平台返回的 errcode 为 0)
        /// </summary>
        public bool IsSuccess { get; set; }

        /// <summary>
        /// 结果数据:成功时为 {data:...} 的 JsonObject,失败时为错误码及错误信息
        /// </summary>
        public object Resultdata
        {
            get { return _resultdata; }
            set { _resultdata = value is JObject && !(value is JsonObject) ? new JsonObject((JObject)value) : value; }
        }
    }

    /// <summary>
    /// JSON 对象:按名称取值(简单值为其本身,对象、数组的 ToString 为 JSON 文本)
    /// </summary>
    public class JsonObject : JObject
    {
        public JsonObject() { }

        public JsonObject(JObject other) : base(other) { }

        /// <summary>
        /// data 成员
        /// </summary>
        public object data { get { return this["data"]; } }

        /// <summary>
        /// 按名称取值,不存在为 null
        /// </summary>
        public new object this[string name]
        {
            get
            {
                JToken token = base[name];
                if (token is JObject) return new JsonObject((JObject)token);
                return token is JValue ? ((JValue)token).Value : token;
            }
        }
    }
}
