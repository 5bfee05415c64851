/*
 * Returns menus, rights and a set of long IDs from a rights lookup, and the constructor starts all
 * three collections empty so callers can add items or test membership without checking for null.
 */
namespace Dradatec.Information.Services.Dtos.MisRoleService {
    using System.Collections.Generic;
    using Dradatec.Information.Entitys;

    /// <summary>
    /// FindRightsOutput
    /// </summary>
    public class FindRightsOutput {
        #region 构造方法

        public FindRightsOutput () {
            MisMenuList = new List<MisMenuEntity>();
            MisRightsList = new List<MisRightsEntity>();
            // Being a HashSet, adding the same ID twice keeps a single entry, and Contains checks
            // avoid scanning a list.
            RoleRightsSet = new HashSet<long>();
        }

        #endregion

        #region 属性

        /// <summary>
        /// 菜单列表
        /// </summary>
        public List<MisMenuEntity> MisMenuList { get; set; }

        /// <summary>
        /// 权限列表
        /// </summary>
        public List<MisRightsEntity> MisRightsList { get; set; }

        /// <summary>
        /// 权限ID
        /// </summary>
        public HashSet<long> RoleRightsSet { get; set; }

        #endregion
    }
}
