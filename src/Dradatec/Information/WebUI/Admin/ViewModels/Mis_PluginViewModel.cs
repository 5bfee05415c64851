/*
 * Holds the plugin list for the plugin admin page as one plain field-backed property, null until
 * assigned.
 */
using System.Collections.Generic;
using Dradatec.Application;

namespace Dradatec.Information.WebUI.Admin.ViewModels {
    /// <summary>
    /// 插件管理视图模型
    /// </summary>
    public class Mis_PluginViewModel {
        private List<PluginItem> itemList;
        /// <summary>
        /// 插件列表
        /// </summary>
        public List<PluginItem> ItemList {
            get { return itemList;}
            set { itemList = value;}
        }
    }
}
