using System.Collections.Generic;
using Dradatec.Contents.Modules;

namespace Dradatec.WebFrame.WebUI.Models
{
    /// <summary>
    /// 频道模型
    /// </summary>
    public class CmsChannelDto
    {
        /// <summary>
        /// 获取或设置当前频道
        /// </summary>
        public CmsChannel CurrentInfo { get; set; }

        /// <summary>
        /// 频道列表
        /// </summary>
        public List<CmsChannel> CmsChannelList { get; set; }
    }
}
