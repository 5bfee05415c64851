using Dradatec.Information.Common;
using Dradatec.Information.Entitys;

namespace Dradatec.Information.Services.Dtos.MisSettingService {
    /// <summary>
    /// ModifyInheritConfigInput
    /// </summary>
    public class ModifyInheritConfigInput {
        #region 属性

        /// <summary>
        /// 参数实体
        /// </summary>
        public MisSettingEntity MisSettingEntity { get; set; }

        /// <summary>
        /// 基础设置类
        /// </summary>
        public BaseConfig BaseConfig { get; set; }

        #endregion
    }
}
