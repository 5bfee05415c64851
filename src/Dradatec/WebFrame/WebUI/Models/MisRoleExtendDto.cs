/*
 * Pairs a role ID with a list of MisRoleExtend records; it inherits no base type, so it carries no
 * user or project fields.
 */
using Util.Mapping;
using Dradatec.Information.Refer;
using Dradatec.Information.Modules;
using System.Collections.Generic;
using System.Web;

namespace Dradatec.WebFrame.WebUI.Models
{
    public class MisRoleExtendDto
    {
        // 角色ID
        public int RoleID { get; set; }

        // 菜单列表
        public List<MisRoleExtend> MisRoleExtendList { get; set; }
    }
}
