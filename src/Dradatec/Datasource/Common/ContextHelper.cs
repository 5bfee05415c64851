/*
 * Resolves the visitor for the current HTTP request and writes an entry to the operation log
 * table, stamped with the current local time and, when a visitor is found, its user name.
 */
using System;
using System.Web;
using Util.Logs;
using Util.Logs.Extensions;
using Dradatec.Application;
using Dradatec.Datasource.Config;
using Dradatec.Datasource.Modules;
using Dradatec.Information.Common;
using Dradatec.Information.Core;

namespace Dradatec.Datasource.Common
{
    /// <summary>
    /// 上下文帮助类
    /// </summary>
    public class ContextHelper
    {
        /// <summary>
        /// 取得当前用户信息
        /// </summary>
        public static UserVisitInfo GetUserVisitInfo() {
            Logger.Debug("进入GetUserVisitInfo");
            // This needs a live request, because HttpContext.Current is null outside one and
            // HttpContextWrapper rejects a null context.
            var visitor = UserVisitFactory.VisitFactory(new HttpContextWrapper(HttpContext.Current));
            return visitor.GetUserVisitInfo();
        }
        /// <summary>
        /// 记录备份日志
        /// </summary>
        /// <param name="logType">日志类型</param>
        /// <param name="logInfo">日志内容</param>
        public static void WriteDbLogInfo(LogOperType logType, string logInfo) {
            var log = new DmsLog();
            log.LogInfo = logInfo;
            log.Oper = logType;
            // A null visitor leaves DataKey unset. Otherwise the visitor is resolved a second time
            // to read the user name.
            if(GetUserVisitInfo() != null)
                log.DataKey = GetUserVisitInfo().BaseUserInfo.UserName;
            log.DatCreate = DateTime.Now;
            log.Create();
        }

    }
}
