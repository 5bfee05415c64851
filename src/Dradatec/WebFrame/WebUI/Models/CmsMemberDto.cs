using System;
using System.Collections.Generic;
using Dradatec.Contents.Modules;
using Dradatec.Information.Refer;

namespace Dradatec.WebFrame.WebUI.Models
{
    /// <summary>
    /// 会员模型
    /// </summary>
    public class CmsMemberDto : PagingDto
    {
        /// <summary>
        /// 获取或设置标识
        /// </summary>
        public Int32 ID { get; set; }
        /// <summary>
        /// 获取或设置用户名
        /// </summary>

        public String UserName { get; set; }

        /// <summary>
        /// 当前会员
        /// </summary>
        public CmsMember CurrentInfo { get; set; }

        /// <summary>
        /// 会员列表
        /// </summary>
        public List<CmsMember> CmsMemberList { get; set; }
    }
}
