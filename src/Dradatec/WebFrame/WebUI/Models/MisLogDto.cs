using System.Collections.Generic;

using Dradatec.Information.Modules;
using Dradatec.Information.Refer;

namespace Dradatec.WebFrame.WebUI.Models
{
    /// <summary>
    /// 日志信息的Model对象
    /// </summary>
    public class MisLogDto:PagingDto
    {

        /// <summary>
        /// 开始日期
        /// </summary>
        public string DatBegin { get; set; }

        /// <summary>
        /// 结束日期
        /// </summary>
        public string DatEnd { get; set; }

        /// <summary>
        /// 按操作员查询
        /// </summary>
        public string Oper { get; set; }

        /// <summary>
        /// 日志详细列表
        /// </summary>
        public List<MisLog> LogList { get; set; }



    }
}
