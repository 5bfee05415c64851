using System;
using System.Collections.Generic;
using Util.Database;

namespace Dradatec.Information.Infos
{
    /// <summary>
    /// 用户信息扩展类
    /// </summary>
    public class UserExtendInfo
    {
        /// <summary>
        /// 数据库操作参数集
        /// </summary>
        public List<DbParamInfo> DbParamList { get; set; }
        /// <summary>
        /// 回调方法
        /// </summary>
        public Action<int> Callback { get; set; }
    }
}
