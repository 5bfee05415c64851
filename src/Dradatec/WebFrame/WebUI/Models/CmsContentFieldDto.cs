using System.Collections.Generic;
using Dradatec.Contents.Modules;
using Dradatec.Information.Refer;

namespace Dradatec.WebFrame.WebUI.Models
{
    /// <summary>
    /// 内容字段模型
    /// </summary>
    public class CmsContentFieldDto : PagingDto
    {
        /// <summary>
        /// 关键字
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// 是否模糊查询
        /// </summary>
        public bool IsLike { get; set; } = true;

        /// <summary>
        /// 字段名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 栏目编号
        /// </summary>
        public int ChannelID { get; set; }

        /// <summary>
        /// 当前
        /// </summary>
        public CmsContentField CurrentInfo { get; set; }

        /// <summary>
        /// 列表
        /// </summary>
        public List<CmsContentField> CmsContentFieldList { get; set; }

        /// <summary>
        /// 合集
        /// </summary>
        public HashSet<int> CmsContentFieldSet { get; set; }
    }
}
