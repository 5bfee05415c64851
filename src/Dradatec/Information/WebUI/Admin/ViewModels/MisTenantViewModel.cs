using Newtonsoft.Json;
using Dradatec.Application;
using Dradatec.Information.Entitys;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Dradatec.Information.WebUI.Admin.ViewModels
{
    /// <summary>
    /// 租户视图模型
    /// </summary>
    public class MisTenantViewModel:BaseViewModel<MisTenantEntity>
    {
        #region 属性
        /// <summary>
        /// 取得或设置标题
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// 取得或设置当前信息
        /// </summary>
        public MisTenantEntity CurrentInfo { get; set; }
        /// <summary>
        /// 取得或设置项目列表
        /// </summary>
        public List<MisProjectEntity> MisProjectList { get; set; }
        /// <summary>
        /// 取得或设置项目范例列表
        /// </summary>
        public List<MisProjectExampleEntity> MisProjectExampleList { get; set; }
        /// <summary>
        /// 取得或设置对应开发字典
        /// </summary>
        public MisDictionaryEntity MisDictionary { get; set; }
        #endregion
    }
}
