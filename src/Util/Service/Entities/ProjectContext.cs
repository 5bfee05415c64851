/*
 * Reads the current project ID from appSettings once and exposes it as a static read-only value.
 */
using System.Configuration;

namespace Util.Service.Entities
{
    /// <summary>
    /// 当前项目
    /// </summary>
    public static class ProjectContext
    {
        /// <summary>
        /// Set when the type is first used; later changes to the config are not seen.
        /// </summary>
        static readonly int currentID = ReadID();

        static int ReadID()
        {
            int id;
            // A missing or non-numeric value falls back to 1.
            return int.TryParse( ConfigurationManager.AppSettings["Project.ID"], out id ) ? id : 1;
        }

        /// <summary>
        /// 当前项目ID:appSettings "Project.ID",未配置时为 1
        /// </summary>
        public static int CurrentID
        {
            get { return currentID; }
        }
    }
}
