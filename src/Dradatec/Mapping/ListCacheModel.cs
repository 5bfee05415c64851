/*
 * Keeps one in-memory list per type T under a fixed cache key and hands out matches from it.
 * AddModel creates the list on first use. The readers return null or an empty list until then. The
 * same list is changed in place, and one lock per T guards it. ClearModels drops the whole entry,
 * so the next AddModel starts a new list.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Caching;
using System.Web.Mvc;

namespace Dradatec.Mapping
{
    /// <summary>
    /// 按类型缓存的对象列表,存放在 HttpRuntime.Cache 的 "ListCacheModel_类型名" 键下
    /// </summary>
    public static class ListCacheModel<T> where T : class, new()
    {
        public static readonly string CacheKey = "ListCacheModel_" + typeof(T).Name;
        private static readonly object syncRoot = new object();

        /// <summary>
        /// With create false, a missing entry returns null. With create true, an empty list is
        /// inserted and returned.
        /// </summary>
        private static List<T> GetCacheList(Cache objCache, bool create)
        {
            // A null cache argument falls back to HttpRuntime.Cache, so callers that pass their
            // own Cache read a different store.
            objCache = objCache ?? HttpRuntime.Cache;
            var list = objCache[CacheKey] as List<T>;
            if (list == null && create)
            {
                list = new List<T>();
                objCache.Insert(CacheKey, list);
            }
            return list;
        }
        public static void RemoveModel(Predicate<T> match)
        {
            lock (syncRoot) { var list = GetCacheList(null, false); if (list != null) list.RemoveAll(match); }
        }
        public static T GetModel(Predicate<T> match, Cache objCache = null)
        {
            lock (syncRoot) { var list = GetCacheList(objCache, false); return list == null ? null : list.Find(match); }
        }
        public static void AddModel(T model)
        {
            lock (syncRoot) { GetCacheList(null, true).Add(model); }
        }
        public static void ClearModels()
        {
            // The entry is removed outright. The next AddModel builds a fresh list under the same
            // key.
            HttpRuntime.Cache.Remove(CacheKey);
        }
        public static List<T> GetModels(Predicate<T> match, Cache objCache)
        {
            // FindAll returns a new list, so callers can change the result without touching the
            // cached one.
            lock (syncRoot) { var list = GetCacheList(objCache, false); return list == null ? new List<T>() : list.FindAll(match); }
        }
        public static SelectList GetSelectList(Predicate<T> match, string txtField, string valField, object selValue, Cache objCache = null)
        {
            // SelectList takes the value field before the text field, so the two parameters are
            // passed in swapped order.
            return new SelectList(GetModels(match, objCache), valField, txtField, selValue);
        }
    }
}
