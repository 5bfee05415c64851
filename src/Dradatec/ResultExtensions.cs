/*
 * Helpers for MVC actions. They turn an operation result into a success, message and data JSON,
 * reject null values by throwing ApiRuntimeException, and attach a tag value to a view.
 * ApiExceptionAttribute converts that exception into a failure JSON.
 */
using System.Web.Mvc;
using Dradatec.Core.Exceptions;
using Newtonsoft.Json;

namespace Dradatec
{
    /// <summary>
    /// 操作结果转JSON、判空拒绝、视图附带值
    /// </summary>
    public static class ResultExtensions
    {
        /// <summary>
        /// 操作结果转为 {success, message, data}:false 或 0 行为失败
        /// </summary>
        public static JsonResult ToJsonResult( this object result )
        {
            // A bool is used as is, an int succeeds only above 0, and anything else succeeds when
            // not null. So 3 rows succeed, 0 rows fail, and a non-null string succeeds.
            bool success = result is bool ? (bool)result : result is int ? (int)result > 0 : result != null;
            return new JsonResult { Data = new { success, message = success ? "操作成功" : "操作失败", data = result }, JsonRequestBehavior = JsonRequestBehavior.AllowGet };
        }

        /// <summary>
        /// 转为JSON字符串
        /// </summary>
        public static string ToJson( this object value )
        {
            return JsonConvert.SerializeObject( value );
        }

        /// <summary>
        /// 为null时以 message 拒绝(返回 {success:false, message})
        /// </summary>
        public static void IsNull( this object value, string message )
        {
            if ( value == null )
                throw new ApiRuntimeException( message );
        }

        /// <summary>
        /// 视图附带值(视图中为 ViewBag.Tag)
        /// </summary>
        public static ActionResult Tag( this ViewResult view, object tag )
        {
            // Stored in ViewData under "Tag", which the view reads as ViewBag.Tag.
            view.ViewData["Tag"] = tag;
            return view;
        }
    }
}
