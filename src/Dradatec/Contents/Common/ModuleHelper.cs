namespace Dradatec.Contents.Common
{
    /// <summary> 
    /// 常量定义，系统生成。不要手动修改
    /// </summary>
    public static class ModuleHelper
    {
        /// <summary>
        /// 表前缀
        /// </summary>
        public const string Prefix = "cms_";
        /// <summary>
        /// 项目名
        /// </summary>
        public const string ProjectName = "Dradatec CMS";
        /// <summary>
        /// 版本号
        /// </summary>
        public const string ProjectVersions = "2.0";
    }
}
