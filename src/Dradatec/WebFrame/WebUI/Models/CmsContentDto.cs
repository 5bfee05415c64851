using System;
using System.Collections.Generic;
using Dradatec.Contents.Modules;
using Dradatec.Information.Refer;

namespace Dradatec.WebFrame.WebUI.Models
{
    /// <summary>
    /// 内容模型
    /// </summary>
    public class CmsContentDto : PagingDto
    {
        /// <summary>
        /// 获取或设置频道编号
        /// </summary>
        public Int32 ChannelID { get; set; }

        /// <summary>
        /// 获取或设置关键词
        /// </summary>
        public String Key { get; set; }

        /// <summary>
        /// 获取或设置是否模糊查询
        /// </summary>
        public Boolean IsLike { get; set; } = true;

        /// <summary>
        /// 获取或设置状态
        /// </summary>
        public String Status { get; set; }

        /// <summary>
        /// 获取或设置当前内容
        /// </summary>
        public CmsContent CurrentInfo { get; set; }

        /// <summary>
        /// 内容列表
        /// </summary>
        public List<CmsContent> CmsContentList { get; set; }

        /// <summary>
        /// 栏目字段
        /// </summary>
        public List<CmsContentField> CmsContentFieldList { get; set; }
    }
}
