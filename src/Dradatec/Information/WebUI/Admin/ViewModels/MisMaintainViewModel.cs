using System.Collections.Generic;
using Dradatec.Information.Entitys;

namespace Dradatec.Information.WebUI.Admin.ViewModels
{
    /// <summary>
    /// 权限授权
    /// </summary>
    public class MisMaintainViewModel
    {
        #region 属性

        /// <summary>
        /// 模块类型：项目、菜单、用户、角色
        /// </summary>
        public string ModuleType { get; set; }

        /// <summary>
        /// 授权目标：目标类型编码 + '-' + 目标主键
        /// </summary>
        public string Target { get; set; }

        /// <summary>
        /// 项目
        /// </summary>
        public MisProjectEntity Project { get; set; }

        /// <summary>
        /// 菜单
        /// </summary>
        public MisMenuEntity Menu { get; set; }

        /// <summary>
        /// 用户
        /// </summary>
        public MisUserEntity User { get; set; }

        /// <summary>
        /// 角色
        /// </summary>
        public MisRoleEntity Role { get; set; }

        /// <summary>
        /// 用户拥有的角色主键列表，通过角色可以计算菜单主键集合
        /// </summary>
        public List<MisUserRoleEntity> UserRoleList { get; set; }

        /// <summary>
        /// 项目列表
        /// </summary>
        public List<MisProjectEntity> ProjectList { get; set; }

        /// <summary>
        /// 菜单列表
        /// </summary>
        public List<MisMenuEntity> MenuList { get; set; }

        /// <summary>
        /// 功能列表
        /// </summary>
        public List<MisRightsEntity> RightsList { get; set; }

        /// <summary>
        /// 操作列表
        /// </summary>
        public List<MisRightsPageEntity> RightsPageList { get; set; }

        /// <summary>
        /// 角色列表
        /// </summary>
        public List<MisRoleEntity> RoleList { get; set; }

        /// <summary>
        /// 角色拓展列表
        /// </summary>
        public List<MisRoleExtendEntity> RoleExtendList { get; set; }

        /// <summary>
        /// 角色菜单功能
        /// </summary>
        public List<MisRoleRightsEntity> RoleRightsList { get; set; }

        #endregion
    }
}
