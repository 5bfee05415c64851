using System.Collections.Generic;
using Dradatec.Contents.Modules;
using Dradatec.Information.Refer;

namespace Dradatec.WebFrame.WebUI.Models
{
    /// <summary>
    /// 文件模型
    /// </summary>
    public class CmsFileDto : PagingDto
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
        /// 所属内容编号
        /// </summary>
        public long ContentID { get; set; }

        /// <summary>
        /// 分组编号
        /// </summary>
        public int GroupID { get; set; }

        /// <summary>
        /// 文件名称
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 文件标志
        /// </summary>
        public string FileFlag { get; set; }

        /// <summary>
        /// 当前
        /// </summary>
        public CmsFile CurrentInfo { get; set; }

        /// <summary>
        /// 列表
        /// </summary>
        public List<CmsFile> CmsFileList { get; set; }
    }
}
