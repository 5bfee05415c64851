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
        /// 关键字
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// 是否模糊查询
        /// </summary>
        public bool IsLike { get; set; } = true;

        /// <summary>
        /// 使用范围
        /// </summary>
        public int Scope { get; set; }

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
