namespace Dradatec.Information.Common
{
    /// <summary>维护模块类型</summary>
    public enum MaintainModuleType
    {
        /// <summary>菜单管理</summary>
        Menu,
        /// <summary>用户管理</summary>
        User,
        /// <summary>角色管理</summary>
        Role,
    }
}
