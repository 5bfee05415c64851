/*
 * Implements IBaseDataInterface as a client-side source of base data, with one public method per
 * kind of data, each returning an InfoResult<String>. A static constructor builds, once per
 * process, a set holding the name of each method the interface declares. That set is shared by
 * every instance.
 */
using Dradatec.Application;
using Dradatec.Distributed.Entitys;
using Util.Common;
using System;
using System.Collections.Generic;
using Dradatec.Distributed.Common;
using Dradatec.Distributed.Infos;
using System.Reflection;
using Dradatec.Distributed.Rights;

namespace Dradatec.Distributed.Services
{
    /// <summary>
    /// 客户端基础数据服务
    /// </summary>
    public class ClientBaseDataService : IBaseDataInterface
    {
        #region 构造函数
        /// <summary>
        /// Shared by all instances and filled only in the static constructor, so it is complete
        /// before any instance exists. It holds names only, so overloads of one interface method
        /// collapse into a single entry.
        /// </summary>
        private static HashSet<string> _methodSet;
        /// <summary>
        /// 构造函数
        /// </summary>
        static ClientBaseDataService()
        {
            // The default string comparer is ordinal and case-sensitive, so a lookup of
            // "getmenulist" would not match "GetMenuList".
            _methodSet = new HashSet<string>();
            // Reflecting on the interface rather than on this class keeps the set to interface
            // members. The private helpers of this class and the methods of Object are left out,
            // because GetMethods on an interface type lists only the methods that interface itself
            // declares, not those of interfaces it extends. Property accessors would appear too,
            // under names such as get_X.
            var type = typeof(IBaseDataInterface);
            foreach (MethodInfo m in type.GetMethods())
            {
                // Add returns false for a name already present, so a repeated name from an
                // overload is skipped without error.
                _methodSet.Add(m.Name);
            }
        }
        #endregion

        #region 删除缓存(返回成功条数,或者错误)
        /// <summary>
        /// 删除缓存(返回成功条数,或者错误)
        /// </summary>
        /// <returns></returns>
        private InfoResult<String> InvokeRemoveCache()
        {
            return null;
        }
        #endregion

        #region 取得列表
        /// <summary>
        /// 取得列表
        /// </summary>
        /// <param name="parameterString"></param>
        /// <param name="methodRemoteName"></param>
        /// <returns></returns>
        private InfoResult<String> InvokeGetList(String parameterString, string methodRemoteName=null)
        {
            return null;
        }
        #endregion

        #region 获取配置信息
        /// <summary>
        /// 获取配置信息
        /// </summary>
        /// <returns></returns>
        public InfoResult<string> GetConfigInfo()
        {
            return null;
        }
        #endregion

        #region 登录获取用户信息
        /// <summary>
        /// 登录获取用户信息
        /// </summary>
        /// <param name="userID">登录用户名</param>
        /// <param name="password">登录密码</param>
        public InfoResult<String> GetUserInfo(String userID, String password)
        {
            return null;
        }
        #endregion

        #region 设置用户信息
        /// <summary>
        /// 设置用户信息
        /// </summary>
        /// <param name="userID">登录用户名</param>
        /// <param name="password">登录密码</param>
        /// <param name="nickName">用户昵称</param>
        /// <param name="newPassword">新密码</param>
        public InfoResult<String> SetUserInfo(String userID, String password, String nickName, String newPassword)
        {
            return null;
        }
        #endregion

        #region 取得菜单列表
        /// <summary>
        /// 取得菜单列表
        /// </summary>
        public InfoResult<String> GetMenuList()
        {
            return null;
        }

        #endregion

        #region 取得菜单快捷方式列表
        /// <summary>
        /// 取得菜单快捷方式列表
        /// </summary>
        public InfoResult<String> GetMenuShortcutList()
        {
            return null;
        }

        #endregion

        #region 取得权限列表
        /// <summary>
        /// 取得权限列表
        /// </summary>
        public InfoResult<String> GetRightsList()
        {
            return null;
        }

        #endregion

        #region 取得权限页面列表
        /// <summary>
        /// 取得权限列表
        /// </summary>
        public InfoResult<String> GetRightsPageList()
        {
            return null;
        }

        #endregion

        #region 取得系统配置列表
        /// <summary>
        /// 取得系统配置列表
        /// </summary>
        public InfoResult<String> GetSettingList()
        {
            return null;
        }
        #endregion

        #region 取得角色信息
        /// <summary>
        /// 取得角色信息
        /// </summary>
        public InfoResult<String> GetRoleList()
        {
            return null;
        }
        #endregion

        #region 取得扩展角色信息
        /// <summary>
        /// 取得扩展角色信息
        /// </summary>
        public InfoResult<String> GetRoleExtendList()
        {
            return null;
        }
        #endregion

        #region 取得角色拥有的权限
        /// <summary>
        /// 取得角色拥有的权限
        /// </summary>
        public InfoResult<String> GetRoleRightsList()
        {
            return null;
        }
        #endregion

        #region 取得用户信息
        /// <summary>
        /// 取得用户信息
        /// </summary>
        public InfoResult<String> GetUserList()
        {
            return null;
        }
        #endregion

        #region 取得用户角色
        /// <summary>
        /// 取得用户角色
        /// </summary>
        public InfoResult<String> GetUserRoleList()
        {
            return null;
        }
        #endregion
    }
}
