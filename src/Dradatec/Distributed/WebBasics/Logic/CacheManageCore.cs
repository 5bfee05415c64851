using Dradatec.Application;
using Dradatec.Distributed.BLL;
using Dradatec.Distributed.Common;
using Dradatec.Distributed.Entitys;
using Dradatec.Distributed.IDAL;

namespace Dradatec.Distributed.WebBasics.Logic
{
   /// <summary>
   /// 缓存管理核心功能
   /// </summary>
   public class CacheManageCore
    {

        /// <summary>
        ///  用于清理权限缓存的方法
        /// </summary>
        /// <param name="userID"></param>
        public static void RemoveRightsPages(int userID)
        {
            
        }

        /// <summary>
        /// 获取权限信息
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        public static RightsInfo GetRightsInfo(MisUserOnlineEntity user)
        {
           return null;
        }

        /// <summary>
        /// 查找权限名称
        /// </summary>
        /// <param name="page"></param>
        /// <returns></returns>
        public static string FindRightsName(MisRightsPageEntity page)
        {
            return null;
        }

        /// <summary>
        /// 清理权限缓存节点；在以下几种情况需要调用；
        /// ① 角色的权限信息有修改；
        /// ② 用户与角色的绑定关系有改动；
        /// </summary>
        public static void ClearRightsInfos()
        {
            
        }
    }
}
