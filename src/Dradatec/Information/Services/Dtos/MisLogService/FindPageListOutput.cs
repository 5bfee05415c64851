using System.Collections.Generic;
using Dradatec.Information.Entitys;

namespace Dradatec.Information.Services.Dtos.MisLogService
{
    /// <summary>
    /// FindPageListOutput implement
    /// </summary>
    public class FindPageListOutput
    {
        /// <summary>
        /// 列数
        /// </summary>
        public int RecordCount { get; set; }

        /// <summary>
        /// 系统日志列表
        /// </summary>
        public List<MisLogEntity> LogList { get; set; }
    }
}
