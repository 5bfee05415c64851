using System.Collections.Generic;
using Dradatec.Information;

namespace Dradatec.WebFrame.Common
{
    public class PageHelper
    {
        /// <summary>
        /// 返回分页HTML，可以改写下格式
        /// </summary>
        /// <param name="recordcount">记录数</param>
        /// <param name="pagesize">每页大小</param>
        /// <param name="currentpage">当前页</param>
        /// <param name="showcount">是否显示总数、总页数</param>
        /// <param name="urlFormat">当前页Url地址格式</param>
        public static string Pagination(
            int recordcount,
            int pagesize,
            int currentpage,
            string urlFormat,
            bool showcount = false
        )
        {
            var pagecount = StringHelper.PageCount(recordcount, pagesize);
            if (pagecount <= 1) return "";

            var doms = new List<string>();

            #region 页数按钮
            var start = currentpage - 1;
            var end = currentpage + 1;

            if (start / 10 == 0)
            {
                start = 1;
            }
            else
            {
                start = start - 8;
            }

            end = start + 9;
            if (end > pagecount) end = pagecount;

            if (start < 1)
            {
                start = 1;
                end = start + 9;
            }
            for (var i = start; i <= end; i++)
            {
                doms.Add(i == currentpage ? $@"<li class='active'><a href='#'>{i}</a></li>" : $@"<li><a href='{string.Format(urlFormat, i)}'>{i}</a></li>");
            }
            #endregion

            string pagecounttext;
            #region 首页按钮
            if (currentpage == 1)
            {
                pagecounttext = "";
            }
            else
            {
                pagecounttext = $@"<li><a href='{string.Format(urlFormat, 1)}'>首页</a></li>";
            }
            doms.Insert(0, pagecounttext);
            #endregion

            #region 上一页按钮
            if (currentpage == 1)
            {
                pagecounttext = "<li class='disabled'><span>上页</span></li>";
            }
            else
            {
                pagecounttext = $@"<li><a href='{string.Format(urlFormat, currentpage - 1)}'>上页</a></li>";
            }
            doms.Insert(0, pagecounttext);
            #endregion

            #region 下一页按钮
            if (currentpage == pagecount)
            {
                pagecounttext = "<li class='disabled'><span>下页</span></li>";
            }
            else
            {
                pagecounttext = $@"<li class='pagination_next'><a href='{string.Format(urlFormat, currentpage + 1)}'>下页</a></li>";
            }
            doms.Add(pagecounttext);
            #endregion

            #region 尾页按钮
            if (currentpage == pagecount)
            {
                pagecounttext = "";
            }
            else
            {
                pagecounttext = $@"<li class='pagination_last'><a href='{string.Format(urlFormat, pagecount)}'>尾页</a></li>";
            }
            doms.Add(pagecounttext);
            #endregion

            string pageStatInfo = "";
            if (showcount)
            {
                pageStatInfo = $@"

            <li class='pagination_info'>每页<select name='s_pagecount' class='pagination_size' data-val='{ pagesize }'>
				<option " + (pagesize == 25 ? "selected" : "") + @">25</option>
				<option " + (pagesize == 50 ? "selected" : "") + @">50</option>
				<option " + (pagesize == 75 ? "selected" : "") + @">75</option>
				<option " + (pagesize == 100 ? "selected" : "") + @">100</option>
			</select>条，当前显示 <em>" + ((currentpage - 1) * pagesize + 1) + "-" + (
                  pagesize * currentpage <= recordcount ? pagesize * currentpage : recordcount) + @"</em> 条，共 " + recordcount + @" <em>条</em></li>
                                        ";
            }
            return $@"<ul class=pagination>{doms.Join("\r\n")}{pageStatInfo}</ul>";

        }
    }
}
