/*
 * Holds a user ID, a current project ID and a list of projects as plain settable properties; the
 * list stays null until assigned.
 */
using Util.Mapping;
using Dradatec.Information.Modules;
using System.Collections.Generic;
using System.Web;

namespace Dradatec.WebFrame.WebUI.Models
{
    public class BaseDto
    {
        /// <summary>
        /// 标识
        /// </summary>
        public int UserID { get; set; }

        /// <summary>
        /// 当前项目
        /// </summary>
        public int CurrentProjectID { get; set; }

        /// <summary>
        /// 项目
        /// </summary>
        public List<MisProject> MisProjectList { get; set; }
    }
}
