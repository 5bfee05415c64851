#region 命名空间


#endregion

namespace Dradatec.Information.Refer
{
    /// <summary>
    /// 站点目录项
    /// </summary>
    public class SiteDirectoryItem
    {
        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 区域
        /// </summary>
        public string Area { get; set; }
        /// <summary>
        /// 是否当前目录
        /// </summary>
        public bool IsCurrent { get; set; }
        public string Index { get; set; }
    }
}
