using Util.Common;

namespace Dradatec.Application
{
  /// <summary>
  /// 定义基础资料接口。
  /// </summary>
  public interface IBaseDataInterface
  {
    #region 会话管理

    /// <summary>
    /// 获取 系统配置信息。
    /// </summary>
    /// <returns></returns>
    InfoResult<string> GetConfigInfo();

    /// <summary>
    /// 获取当前用户信息。
    /// </summary>
    /// <returns></returns>
    InfoResult<string> GetUserInfo(string userID, string password);

    /// <summary>
    /// 设置当前登录账户信息。
    /// </summary>
    /// <returns></returns>
    InfoResult<string> SetUserInfo(string userID, string password, string nickName, string newPassword);

    #endregion

    #region 菜单与功能

    /// <summary>
    /// 获取 菜单及帮助列表。
    /// </summary>
    /// <returns></returns>
    InfoResult<string> GetMenuList();

    /// <summary>
    /// 获取 快捷菜单列表。
    /// </summary>
    /// <returns></returns>
    InfoResult<string> GetMenuShortcutList();

    /// <summary>
    /// 获取 功能权限列表。
    /// </summary>
    /// <returns></returns>
    InfoResult<string> GetRightsList();

    /// <summary>
    /// 获取 页面权限列表。
    /// </summary>
    /// <returns></returns>
    InfoResult<string> GetRightsPageList();

    /// <summary>
    /// 获取 参数设置列表。
    /// </summary>
    /// <returns></returns>
    InfoResult<string> GetSettingList();

    #endregion

    #region 角色管理

    /// <summary>
    /// 获取 角色列表。
    /// </summary>
    /// <returns></returns>
    InfoResult<string> GetRoleList();

    /// <summary>
    /// 获取 角色扩展列表。
    /// </summary>
    /// <returns></returns>
    InfoResult<string> GetRoleExtendList();

    /// <summary>
    /// 获取 角色功能权限列表。
    /// </summary>
    /// <returns></returns>
    InfoResult<string> GetRoleRightsList();

    #endregion

    #region 用户管理

    /// <summary>
    /// 获取 用户列表。
    /// </summary>
    /// <returns></returns>
    InfoResult<string> GetUserList();

    /// <summary>
    /// 获取 用户角色关系列表。
    /// </summary>
    /// <returns></returns>
    InfoResult<string> GetUserRoleList();

    #endregion
  }

  /// <summary>
  /// 页码式检索的排序规则。
  /// </summary>
  public enum PageSortType
  {
    /// <summary>
    /// 正序。
    /// </summary>
    Asc,
    /// <summary>
    /// 倒序。
    /// </summary>
    Desc
  }

  /// <summary>
  /// 日志的操作方式。
  /// </summary>
  public enum LogOperType
  {
    /// <summary>
    /// 操作。
    /// </summary>
    操作,

    /// <summary>
    /// 登录。
    /// </summary>
    登录,

    /// <summary>
    /// 登出。
    /// </summary>
    登出
  }
}
