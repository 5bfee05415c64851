namespace Dradatec.Information.Modules
{
    /// <summary>
    /// 权限类型(MisRights.Type、MisRoleExtend.Type)
    /// </summary>
    public enum MisMenuType
    {
        /// <summary>
        /// 菜单
        /// </summary>
        Menu = 0,
        /// <summary>
        /// 页面
        /// </summary>
        Page = 1
    }
}
