namespace Dradatec.Contents
{
    /// <summary>
    /// 内容管理常量
    /// </summary>
    public static class ConstCms
    {
        /// <summary>
        /// 内容管理所在项目(其库为 connectionStrings 中同名的连接)
        /// </summary>
        public const string Project = "Information";

        /// <summary>
        /// 扩展字段在表单中的前缀
        /// </summary>
        public const string ExtendColumnPrefix = "extend_";
    }
}
