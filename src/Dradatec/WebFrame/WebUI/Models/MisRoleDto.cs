/*
 * Carries role data between controller and view: the role being edited, lists of roles, menus and
 * rights, and a HashSet of the role's right IDs, so duplicate IDs collapse and lookups are direct.
 */
using System.Collections.Generic;
using Dradatec.Information.Refer;
using Dradatec.Information.Modules;

namespace Dradatec.WebFrame.WebUI.Models
{
    /// <summary>
    /// Mis角色Dto类
    /// </summary>
    public class MisRoleDto : BaseDto
    {
        #region 公共属性

        /// <summary>
        /// Backing field for Name; the property reads and writes it with no checks, so null or
        /// empty pass through.
        /// </summary>
        private string _Name;
        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get{return _Name;}
            set{this._Name = value;}
        }

        /// <summary>
        /// 当前信息
        /// </summary>
        public MisRole CurrentInfo { get; set; }

        /// <summary>
        /// MisRole列表
        /// </summary>
        public List<MisRole> MisRoleList { get; set; }

        /// <summary>
        /// MisMenu列表
        /// </summary>
        public List<MisMenu> MisMenuList { get; set; }

        /// <summary>
        /// MisRights列表
        /// </summary>
        public List<MisRights> MisRightsList { get; set; }

        /// <summary>
        /// RoleRights Set
        /// </summary>
        public HashSet<long> RoleRightsSet { get; set; }
        #endregion

        #region 对页面提供的属性
        public int ID { get; set; }
        /// <summary>
        /// IDRightsList is a raw string; nothing here parses or validates it.
        /// </summary>
        public string IDRightsList { get; set; }

        /// <summary>
        /// 角色
        /// </summary>
        public MisRole Role { get; set; }

        /// <summary>
        /// 新菜单、新页面的ID(已有最大值+1)
        /// </summary>
        public long NewMenuID { get; set; }
        public long NewPageID { get; set; }

        /// <summary>
        /// 角色的菜单、页面权限
        /// </summary>
        public List<MisRoleExtend> MenuList { get; set; }
        public List<MisRoleExtend> PageList { get; set; }
        #endregion
    }
}
