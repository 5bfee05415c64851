/*
 * Extends PagingDto with user data for the views: one selected user, lists of users, projects and
 * online users, and role lists keyed by an int.
 */
using Util.Mapping;
using Dradatec.Information.Refer;
using Dradatec.Information.Modules;
using Dradatec.Data.Command;
using System.Collections.Generic;
using System.Web;

namespace Dradatec.WebFrame.WebUI.Models
{
    /// <summary>
    /// IsShowRelevance starts as true, while the other members keep their type defaults, so each
    /// list and the dictionary stays null until assigned.
    /// </summary>
    public class MisUserDto : PagingDto
    {
        // 登录名
        public string UserName { get; set; }

        // 是否显示关联信息
        public bool IsShowRelevance { get; set; } = true;

        // 当前用户
        public MisUser CurrentInfo { get; set; }

        // 用户列表
        public List<MisUser> MisUserList { get; set; }

        // 用户角色
        public Dictionary<int, List<MisUserRole>> UserRoleDictionary { get; set; }

        // 项目列表
        public List<MisProject> MisProjectList { get; set; }

        // 查询属性
        public List<SelectItem> UserPropertys { get; set; }

        // 浏览时长
        public int TimeOutSeconds { get; set; }

        // 在线用户
        public List<MisUserOnline> MisUserOnlineList { get; set; }
    }
}
