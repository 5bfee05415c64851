using System.Configuration;
using Util.Service.Entities;

namespace Dradatec.Information.Modules
{
    /// <summary>
    /// 项目运行方式
    /// </summary>
    public static class Project
    {
        /// <summary>
        /// 是否多项目共库(appSettings "Project.IsMultiple",默认 false);为 true 时按当前项目过滤
        /// </summary>
        public static bool IsMultiple
        {
            get { return string.Equals( ConfigurationManager.AppSettings["Project.IsMultiple"], "true", System.StringComparison.OrdinalIgnoreCase ); }
        }

        /// <summary>
        /// 当前项目ID
        /// </summary>
        public static int CurrentProjectID
        {
            get { return ProjectContext.CurrentID; }
        }
    }
}
