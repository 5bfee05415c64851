/*
 * Exposes the signed-in user and the name of the current project as a SessionInfo built from
 * CurrentUser and CurrentProject.
 */
using Dradatec.Information.Modules;

namespace Dradatec.Information.Refer
{
    public partial class BaseController
    {
        /// <summary>
        /// 当前会话:登录用户及当前项目
        /// </summary>
        protected SessionInfo CurrentSession
        {
            // A new SessionInfo is built on each read. ProjectName is null when MisProject().Find
            // returns nothing for the project.
            get { return new SessionInfo { User = CurrentUser, Project = new SessionProject { ProjectName = new MisProject().Find( CurrentProject )?.Name } }; }
        }

        /// <summary>
        /// 会话信息
        /// </summary>
        public class SessionInfo
        {
            public MisUser User { get; set; }

            public SessionProject Project { get; set; }
        }

        /// <summary>
        /// 会话中的项目
        /// </summary>
        public class SessionProject
        {
            public string ProjectName { get; set; }
        }
    }
}
