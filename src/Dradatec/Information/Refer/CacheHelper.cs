/*
 * Caches users and per-user rights in lists kept by ListCacheModel, loading them on a miss, with
 * remove and clear calls to drop stale entries. GetUser and GetRightsPages look in the cache
 * first, then in the MisUser repository or RightsService. They add only non-null results, so a
 * missing user or rights set is looked up again on every call. The generic helpers read any cached
 * type T, passing an optional Cache through to ListCacheModel, and build SelectLists from it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Caching;
using Dradatec.Information.Common;
using Dradatec.Information.Config;
using Dradatec.Information.Modules;
using Dradatec.Information.Repository;
using Dradatec.Mapping;
using Dradatec.Information.Service;
using System.Linq.Expressions;
using System.Reflection;

namespace Dradatec.Information.Refer
{
    /// <summary>
    /// 缓存相关辅助类
    /// </summary>
    public sealed class CacheHelper
    {
        /// <summary>
        /// 移除指定用户缓存
        /// </summary>
        /// <param name="userID"></param>
        public static void RemoveUser(int userID)
        {
            // Call after changing a user, so the next GetUser reloads it from the database.
            ListCacheModel<MisUser>.RemoveModel(m => m.ID == userID);
        }
        /// <summary>
        /// 获取指定用户缓存
        /// </summary>
        /// <param name="userID"></param>
        /// <returns></returns>
        public static MisUser GetUser(int userID)
        {
            MisUser model = ListCacheModel<MisUser>.GetModel(m => m.ID == userID);
            if (model == null)
            {
                // Cache miss: the user is loaded from the repository, and a null result is not
                // cached.
                model = provider.Repository<MisUser>().FirstOrDefault(m => m.ID == userID);
                if (model != null)
                {
                    ListCacheModel<MisUser>.AddModel(model);
                }

            }
            return model;
        }
        /// <summary>
        /// 清除用户类缓存
        /// </summary>
        public static void ClearUsers()
        {
            ListCacheModel<MisUser>.ClearModels();
        }
        /// <summary>
        /// 移除指定用户权限缓存
        /// </summary>
        public static void RemoveRightsPages(int userID)
        {
            // Call when a user's rights change, so the next GetRightsPages asks RightsService
            // again.
            ListCacheModel<RightsInfo>.RemoveModel(m => m.UserID == userID);
        }
        /// <summary>
        /// 获取指定用户权限缓存
        /// </summary>
        /// <returns></returns>
        public static RightsInfo GetRightsPages(int userID)
        {
            RightsInfo model = ListCacheModel<RightsInfo>.GetModel(m => m.UserID == userID);
            if (model == null)
            {
                ParamRightsPages param = new ParamRightsPages() { UserID = userID };
                // RightsService builds the rights for this user alone, so each user gets one
                // cached RightsInfo.
                model = new RightsService().GetRightsPages(param);
                if(model!=null)
                    ListCacheModel<RightsInfo>.AddModel(model);
            }
            return model;
        }
        /// <summary>
        /// 清空权限缓存
        /// </summary>
        public static void ClearRights()
        {
            ListCacheModel<RightsInfo>.ClearModels();
        }
        /// <summary>
        /// 获取缓存记录数
        /// </summary>
        /// <param name="objCache"></param>
        /// <returns></returns>
        public static int GetCount(Cache objCache = null)
        {
            if (objCache == null)
            {
                // With no cache given, the application-wide HttpRuntime.Cache is counted, so the
                // total covers entries of every kind, not just those from this class.
                objCache = HttpRuntime.Cache;
            }
            // Counts a snapshot taken now; 0 when the array is null or empty.
            DictionaryEntry[] entries = objCache.ToArray();
            if (entries == null || entries.Length == 0)
            {
                return 0;
            }
            return entries.Length;
        }
        /// <summary>
        /// 获取指定model缓存
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="objCache"></param>
        /// <returns></returns>
        public static T GetModel<T>(Cache objCache = null) where T : class, new()
        {
            // Returns the first non-null cached T, which suits types cached as a single instance.
            return ListCacheModel<T>.GetModel(t => t != null, objCache);
        }
        /// <summary>
        /// 获取指定list缓存
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="objCache"></param>
        /// <returns></returns>
        public static List<T> GetList<T>(Cache objCache = null) where T : class, new()
        {
            return ListCacheModel<T>.GetModels(m => true, objCache);
        }
        /// <summary>
        /// 装载ListItem对象集合
        /// </summary>
        /// <param name="txtField">对象文本字段</param>
        /// <param name="valField">对象值字段</param>
        /// <param name="selValue">选中值</param>
        /// <returns></returns>
        public static SelectList GetSelectList<T>(string txtField = null, string valField = null, object selValue = null)
            where T : class, new()
        {
            // Blank field names fall back to the properties Text and Value; for example,
            // GetSelectList<T>(null, "ID") uses Text for the label and ID for the value.
            if (string.IsNullOrWhiteSpace(txtField)) txtField = "Text";
            if (string.IsNullOrWhiteSpace(valField)) valField = "Value";
            return ListCacheModel<T>.GetSelectList(t => t != null, txtField, valField, selValue);
        }
        /// <summary>
        /// 装载ListItem对象集合
        /// </summary>
        /// <param name="selPredicate">筛选条件</param>
        /// <param name="txtField">对象文本字段</param>
        /// <param name="valField">对象值字段</param>
        /// <param name="selValue">选中值</param>
        /// <param name="objCache">缓存对象</param>
        /// <returns></returns>
        public static SelectList GetSelectList<T>(Predicate<T> selPredicate, string txtField = null, string valField = null, object selValue = null, Cache objCache = null)
            where T : class, new()
        {
            if (string.IsNullOrWhiteSpace(txtField)) txtField = "Text";
            if (string.IsNullOrWhiteSpace(valField)) valField = "Value";
            return ListCacheModel<T>.GetSelectList(selPredicate, txtField, valField, selValue, objCache);
        }

        /// <summary>
        /// Pairs a fresh default T with a cached list; GetDefaultValue reads a property from that
        /// fresh instance.
        /// </summary>
        protected class DataCacheModel<T> where T : class, new()
        {
            public T TmpModel = new T();
            /// <summary>
            /// 获取默认设置值
            /// </summary>
            /// <param name="valField"></param>
            /// <returns></returns>
            public object GetDefaultValue(string valField)
            {
                // Starts as a boxed int 0, which is returned when no property name matches
                // valField exactly, with case counted.
                object value = 0;
                //遍历对象
                foreach (var item in typeof(T).GetProperties())
                {
                    //检验属性
                    if (item.Name.Equals(valField))
                    {
                        // Reads the value left by T's parameterless constructor; a property it
                        // does not set gives its type's default.
                        value = item.GetValue(this.TmpModel, null);
                        break;
                    }
                }
                return value;
            }
            /// <summary>
            /// 获取model对应缓存
            /// </summary>
            public List<T> ListCache = null;
        }
    }
}
