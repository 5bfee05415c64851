/*
 * Answers the installer's check with JSON. It reports whether the "Information" connection string
 * is configured and, for the IsConnected action only, whether a test query runs. The result goes
 * back as success and message.
 */
using System;
using System.Configuration;
using System.Web.Mvc;
using Dradatec.Data.Command;

namespace Dradatec.Install.Controllers
{
    public partial class InstallController
    {
        /// <summary>
        /// 安装检查的 JSON 回复,按当前动作回答:IsSetConfiged 数据库连接是否已配置,IsConnected 数据库能否连接
        /// </summary>
        private JsonResult InstallCheckJson()
        {
            // A missing entry and a blank connection string both count as not configured.
            var setting = ConfigurationManager.ConnectionStrings["Information"];
            bool success = setting != null && !string.IsNullOrWhiteSpace(setting.ConnectionString);
            string message = success ? "数据库连接已配置" : "数据库连接未配置";
            // The database is queried only when the connection is configured and the routed action
            // is IsConnected. Any other action gets only the configuration answer.
            if (success && (string)RouteData.Values["action"] == "IsConnected")
            {
                // Any exception from the test query turns the reply into a failure, with the
                // exception message appended.
                try { new CommandBuilder().Excute("SELECT 1"); message = "数据库连接成功"; }
                catch (Exception ex) { success = false; message = "数据库连接失败:" + ex.Message; }
            }
            return Json(new { success = success, message = message });
        }
    }
}
