#region 命名空间

using System;
using System.Collections.Generic;

#endregion

namespace Dradatec.Information.Refer
{
    /// <summary>
    /// 授权信息
    /// </summary>
    public class AuthorizeInfo : AuthorizeResult
    {
        /// <summary>
        /// 项目集合
        /// </summary>
        public HashSet<String> ProjectSet { get; set; }
        /// <summary>
        /// 域集合
        /// </summary>
        public HashSet<String> DomainSet { get; set; }
    }
}
