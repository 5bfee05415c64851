/*
 * Holds a list of configuration property descriptions and a string-keyed map of setting entities,
 * and the constructor creates both empty so they can be filled or read without null checks.
 */
using System.Collections.Generic;
using Dradatec.Information.Common;
using Dradatec.Information.Entitys;

namespace Dradatec.Information.Services.Dtos.MisSettingService {
    /// <summary>
    /// FindInheritPageModelOutput
    /// </summary>
    public class FindInheritPageModelOutput {
        #region 构造方法

        public FindInheritPageModelOutput () {
            ConfigPropertyList = new List<ConfigPropertyInfo>();
            // Keys must be unique, and the default string comparer is case-sensitive, so keys that
            // differ only in case are separate entries.
            MisSettingDictionary = new Dictionary<string, MisSettingEntity>();
        }

        #endregion

        #region 属性

        /// <summary>
        /// 基础设置类属性列表
        /// </summary>
        public List<ConfigPropertyInfo> ConfigPropertyList { get; set; }

        /// <summary>
        /// 配置数据集
        /// </summary>
        public Dictionary<string, MisSettingEntity> MisSettingDictionary { get; set; }

        #endregion
    }
}
