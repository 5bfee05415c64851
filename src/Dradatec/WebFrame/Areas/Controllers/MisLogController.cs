/*
 * Lists operation log entries for the admin log page. Index turns the date strings into a day
 * range, builds a SqlCondition on DatCreate and optionally Oper, and queries MisLog. It then
 * applies an optional sort, counts matches and loads one page, and returns the same normalized dto
 * to the view.
 */
using System;
using System.Text.RegularExpressions;
using System.Web.Mvc;

using Util.Mapping;

using Dradatec.Information;
using Dradatec.Information.Modules;
using Dradatec.Information.Refer;
using Dradatec.WebFrame.WebUI.Models;

namespace Dradatec.WebFrame.Areas.Controllers
{
    /// <summary>
    /// 操作日志查询
    /// </summary>
    public class MisLogController:BaseController
    {
        /// <summary>
        /// 在Index里调用视图
        /// </summary>
        /// <returns></returns>
        public ActionResult Index ( MisLogDto logInfo )
        {

            //得出系统的时间

            DateTime beginDt;
            // An empty or unparseable DatBegin becomes today's date in yyyy-MM-dd form, which lets
            // the DateTime.Parse calls below succeed.
            logInfo.DatBegin = DateTime.TryParse( logInfo.DatBegin , out beginDt ) ? beginDt.ToString( "yyyy-MM-dd" ) : DateTime.Now.ToString( "yyyy-MM-dd" );

            DateTime endDt;
            logInfo.DatEnd = DateTime.TryParse( logInfo.DatEnd , out endDt ) ? endDt.ToString( "yyyy-MM-dd" ) : DateTime.Now.ToString( "yyyy-MM-dd" );


            SqlCondition condition = new SqlCondition();
            // Both comparisons are strict, so the window runs from 00:00:01 on the begin day to
            // 23:59:59 on the end day.
            condition.Append( SqlCompareType.Greater , "DatCreate" , DateTime.Parse( logInfo.DatBegin + " 00:00:01" ) );
            condition.Append( SqlCompareType.Less , "DatCreate" , DateTime.Parse( logInfo.DatEnd + " 23:59:59" ) );


            //注意：日志里面记录的是操作员名称
            if ( !string.IsNullOrWhiteSpace( logInfo.Oper ) )
                condition.Append( "Oper" , logInfo.Oper );

            var query = new MisLog().Query( condition );

            // A sort name is used only if it looks like a plain identifier; input such as "Name
            // desc" or "a;b" is ignored and no sort is applied.
            if ( !String.IsNullOrWhiteSpace( logInfo.SortName ) && Regex.IsMatch( logInfo.SortName , "^[A-Za-z_][A-Za-z0-9_]*$" ) )
            {
                if ( logInfo.SortType == EnumSortType.Asc )
                {
                    query.SortAsc( logInfo.SortName );
                }
                else
                {
                    query.SortDesc( logInfo.SortName );
                }
            }

            // A PageSize of zero or less falls back to the controller's PageSize.
            logInfo.PageSize    = logInfo.PageSize > 0 ? logInfo.PageSize : PageSize;
            // The count is taken first because ToList receives it along with the page size and
            // current page.
            logInfo.RecordCount = query.ToCount();
            logInfo.LogList     = query.ToList( logInfo.PageSize , logInfo.CurrPage , logInfo.RecordCount );
            return View( logInfo );
        }

    }
}
