#region 命名空间

using System;
using System.Collections.Generic;
using Dradatec.Information.Common;
using Dradatec.Information.Modules;

#endregion

namespace Dradatec.Information.Refer
{
    /// <summary>
    /// 配置传输对象
    /// </summary>
    public class ConfigDto
    {
        /// <summary>
        /// 关键字
        /// </summary>
        public string Key { get; set; }
        /// <summary>
        /// 值
        /// </summary>
        public string Val { get; set; }
        /// <summary>
        /// 配置属性信息列表
        /// </summary>
        public List<ConfigPropertyInfo> ConfigPropertyList { get; set; }
        /// <summary>
        /// Misconfig字典
        /// </summary>
        public Dictionary<String, MisConfig> MisConfigDictionary { get; set; }
        /// <summary>
        /// 设置行
        /// </summary>
        public MisConfig Config { get; set; }
        /// <summary>
        /// 数据格式、是否的值与名称列表
        /// </summary>
        public List<Dictionary<string, object>> DataFormats { get; set; }
        public List<Dictionary<string, object>> YesNo { get; set; }
        /// <summary>
        /// 设置类的属性列表
        /// </summary>
        public IEnumerable<ConfigPropertyInfo> AssemblyProperties { get; set; }
    }
}
