using Util.Common;
using Util.Enums;
using Dradatec.Application;
using Dradatec.Information.Entitys;

namespace Dradatec.Information.Services.Dtos
{
    /// <summary>
    /// 分页输入
    /// </summary>
    public class BasePagingInput
    {
        /// <summary>
        /// 排序字段
        /// </summary>
        public string SortName { get; set; }
        /// <summary>
        /// 排序方式
        /// </summary>
        public PageSortType SortType { get; set; }
        /// <summary>
        /// 页尺寸
        /// </summary>
        public int PageSize { get; set; }
        /// <summary>
        /// 页码
        /// </summary>
        public int CurrPage { get; set; }
    }
}
