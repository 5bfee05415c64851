using System.Collections.Generic;
using Dradatec.Contents.Modules;

namespace Dradatec.WebFrame.WebUI.Models
{
    /// <summary>
    /// 文件分组模型
    /// </summary>
    public class CmsFileGroupDto
    {
        /// <summary>
        /// 当前
        /// </summary>
        public CmsFileGroup CurrentInfo { get; set; }

        /// <summary>
        /// 列表
        /// </summary>
        public List<CmsFileGroup> CmsFileGroupList { get; set; }
    }
}
