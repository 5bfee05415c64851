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
