/*
 * Renders the shared prompt view. actionType is cast to EnumPromptType unchecked, so any integer
 * is accepted, and message is passed through ViewBag.
 */
using System.Web.Mvc;
using Dradatec.Information.Common;

namespace Dradatec.WebFrame.WebUI.Controllers
{
    public partial class HomeController
    {
        /// <summary>
        /// 提示页(无权限等):提示类型与消息
        /// </summary>
        public ActionResult Prompt(int actionType = 0, string message = null)
        {
            ViewBag.ActionType = (EnumPromptType)actionType;
            ViewBag.Message = message;
            return View("Prompt");
        }
    }
}
