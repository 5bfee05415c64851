/*
 * Carries one list request's sort and paging state between a page and its query: which column to
 * sort by, the sort direction, how many rows a page holds, the page being shown and the total rows
 * found. Alongside these values it exposes a page-count query and a query that gives a sort style
 * class name for a given column name.
 */
#region 命名空间


#endregion

namespace Dradatec.Information.Refer
{
    /// <summary>
    /// 分页传输对象
    /// </summary>
    public class PagingDto
    {
        /// <summary>
        /// 排序名称
        /// </summary>
        public string SortName { get; set; }
        /// <summary>
        /// 排序类型(0--降序，1--升序)
        /// </summary>
        public int SortType { get; set; }
        /// <summary>
        /// 页大小
        /// </summary>
        public int PageSize { get; set; }
        /// <summary>
        /// 当前页
        /// </summary>
        public int CurrPage { get; set; }
        /// <summary>
        /// 记录总数
        /// </summary>
        public int RecordCount { get; set; }
        /// <summary>
        /// 获取页总数
        /// </summary>
        /// <returns></returns>
        public int GetPageCount()
        {
            return 0;
        }
        /// <summary>
        /// 展示排序样式类名称
        /// </summary>
        /// <param name="sort">排序</param>
        /// <returns></returns>
        public string ShowSortClass(string sort)
        {
            return null;
        }
    }
}
