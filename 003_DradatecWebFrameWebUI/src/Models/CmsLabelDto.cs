using System.Collections.Generic;
using Dradatec.Contents.Modules;
using Dradatec.Information.Refer;

namespace Dradatec.WebFrame.WebUI.Models
{
    /// <summary>
    /// 标签模型
    /// </summary>
    public class CmsLabelDto : PagingDto
    {
        /// <summary>
        /// 标签名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 当前
        /// </summary>
        public CmsLabel CurrentInfo { get; set; }

        /// <summary>
        /// 列表
        /// </summary>
        public List<CmsLabel> CmsLabelList { get; set; }
    }
}
