using System.Web;
using System.Web.Mvc;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Util.Exceptions;
using Util.Collections;
using Util.Mapping;
using Util.Validations;
using Util.Utils;
using Util.Business;
using Util.Models;
using Util.Commands;

namespace Dradatec.Distributed.WebBasics {
    /// <summary>
    /// 视图类型
    /// </summary>
    public enum ReturnType {
        /// <summary>
        /// 返回视图
        /// </summary>
        View = 1,
        /// <summary>
        /// 返回Json
        /// </summary>
        Json = 2,
        /// <summary>
        /// 返回内容
        /// </summary>
        Content = 3
    }
}
