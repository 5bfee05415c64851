/*
 * Holds the cache admin page data: one key to operate on, a list of key entries whose values are
 * string lists, and a list of CacheModel items, all as plain field-backed properties with no
 * logic.
 */
using System.Collections.Generic;
using Dradatec.Application;

namespace Dradatec.Information.WebUI.Admin.ViewModels {
    /// <summary>
    /// 缓存管理视图模型
    /// </summary>
    public class Mis_CacheViewModel {
        /// <summary>
        /// Null until set; nothing in this class checks it against CacheKeyList.
        /// </summary>
        private string operateKey;
        /// <summary>
        /// 操作的key
        /// </summary>
        public string OperateKey {
            get { return operateKey;}
            set { operateKey = value;}
        }

        private List<KeyValueInfo<List<string>>> cacheKeyList;
        /// <summary>
        /// 缓存key列表
        /// </summary>
        public List<KeyValueInfo<List<string>>> CacheKeyList {
            get { return cacheKeyList;}
            set { cacheKeyList = value;}
        }
        private List<CacheModel> cacheList;
        /// <summary>
        /// 缓存列表
        /// </summary>
        public List<CacheModel> CacheList {
            get { return cacheList;}
            set { cacheList = value;}
        }
    }
}
