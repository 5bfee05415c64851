using Dradatec.Information.Common;

namespace Dradatec.Information.CoreBizs
{
    /// <summary>
    /// 平台设置:全局设置与默认设置(进程内)
    /// </summary>
    public static class MisSettingService
    {
        /// <summary>
        /// 全局设置
        /// </summary>
        public static BaseConfig EntityGlobal = new BaseConfig();
        /// <summary>
        /// 默认设置
        /// </summary>
        public static BaseConfig EntityDefault = new BaseConfig();

        /// <summary>
        /// 默认设置
        /// </summary>
        public static BaseConfig GetConfigInfo() { return EntityDefault; }

        /// <summary>
        /// isGlobal 为 1 时取全局设置,否则取默认设置
        /// </summary>
        public static BaseConfig GetConfigInfo( int isGlobal ) { return isGlobal == 1 ? EntityGlobal : EntityDefault; }

        /// <summary>
        /// 以 cfg 为默认设置
        /// </summary>
        public static void UpdateConfigInfo( BaseConfig cfg ) { EntityDefault = cfg; }
    }
}
