using Dradatec.Information.Common;
using Dradatec.Information.Entitys;

namespace Dradatec.Information.Services.Dtos.MisLogService
{
    /// <summary>
    /// FindPageListInput implement
    /// </summary>
    public class FindPageListInput:BasePagingInput
    {
        /// <summary>
        /// 开始时间
        /// </summary>
        public string DatBegin { get; set; }

        /// <summary>
        /// 结束时间
        /// </summary>
        public string DatEnd { get; set; }

        /// <summary>
        /// 操作人员
        /// </summary>
        public string Oper { get; set; }
    }
}
