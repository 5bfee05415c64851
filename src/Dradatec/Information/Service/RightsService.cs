/*
 * Builds a user's RightsInfo. It loads the MisUser, marks user type 1 as super manager, then reads
 * every page granted through the user's roles and groups the page keys by project. Returns null
 * when the user does not exist.
 */
using System.Collections.Generic;
using Util.Database;
using Dradatec.Information.Common;
using Dradatec.Information.Modules;

namespace Dradatec.Information.Service
{
    /// <summary>
    /// 取用户权限页的参数
    /// </summary>
    public class ParamRightsPages
    {
        public int UserID { get; set; }
    }

    /// <summary>
    /// 用户权限服务
    /// </summary>
    public class RightsService
    {
        /// <summary>
        /// 用户的权限:超级管理员(用户类型1)拥有全部权限,其余按所属角色的权限页,每项目一组
        /// </summary>
        public RightsInfo GetRightsPages(ParamRightsPages param)
        {
            MisUser user = new MisUser().Find(param.UserID);
            if (user == null) return null;
            // Pages are still loaded for a super manager; the flag only records the user type.
            var info = new RightsInfo { UserID = user.ID, IsSuperManager = user.UserType == 1, ProjectRights = new Dictionary<int, ProjectRightsInfo>() };
            // Every role of the user contributes pages, so a page granted by two roles comes back
            // twice.
            const string sql = "SELECT p.ProjectID, p.AreaName, p.ControllerName, p.ActionName, p.HttpMethod FROM v_rolerightspage p"
                + " INNER JOIN mis_userrole ur ON ur.RoleID = p.RoleID WHERE ur.UserID = @UserID";
            var pages = DbHelper.Instance.Reader(InformationDbConfig.Config, sql, db => db.CreateInParam("UserID", user.ID),
                r => new { ProjectID = System.Convert.ToInt32(r["ProjectID"]), Key = RightsInfo.GetRightKey(r["AreaName"] as string, (string)r["ControllerName"], (string)r["ActionName"], (string)r["HttpMethod"]) });
            foreach (var page in pages)
            {
                ProjectRightsInfo project;
                // The first page of a project creates that project's entry. The HashSet drops keys
                // repeated across roles, so two roles granting the same page in project 2 leave
                // one key in ProjectRights[2].
                if (!info.ProjectRights.TryGetValue(page.ProjectID, out project))
                    info.ProjectRights[page.ProjectID] = project = new ProjectRightsInfo { Rights = new HashSet<string>() };
                project.Rights.Add(page.Key);
            }
            return info;
        }
    }
}
