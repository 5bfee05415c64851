using System;
using System.Collections.Generic;
using Dradatec.Contents.Modules;
using Dradatec.Information.Refer;

namespace Dradatec.WebFrame.WebUI.Models
{
    /// <summary>
    /// 评论模型
    /// </summary>
    public class CmsCommentDto : PagingDto
    {
        /// <summary>
        /// 获取或设置标题
        /// </summary>
        public String Title { get; set; }

        /// <summary>
        /// 当前评论
        /// </summary>
        public CmsComment CurrentInfo { get; set; }

        /// <summary>
        /// 评论列表
        /// </summary>
        public List<CmsComment> CmsCommentList { get; set; }
    }
}
