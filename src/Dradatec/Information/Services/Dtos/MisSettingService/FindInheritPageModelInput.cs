using Dradatec.Information.Common;
using Dradatec.Information.Entitys;

namespace Dradatec.Information.Services.Dtos.MisSettingService
{
    /// <summary>
    /// FindInheritPageModelInput implement
    /// </summary>
    public class FindInheritPageModelInput
    {
        /// <summary>
        /// 项目编号
        /// </summary>
        public int ProjectID { get; set; }

        /// <summary>
        /// 关键字
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// 是否基础配置
        /// </summary>
        public bool IsBaseConfig{ get; set; }

        /// <summary>
        /// 基础配置信息
        /// </summary>
        public BaseConfig BaseConfig { get; set; }

    }
}
