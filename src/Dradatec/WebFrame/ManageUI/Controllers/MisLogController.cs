/*
 * Shows one page of the operation log. Query-string values bind to FindPageListInput,
 * MisLogService filters and pages the log, and the result goes into MisLogViewModel.
 */
using System.Web.Mvc;
using Dradatec.Information;
using Dradatec.Information.Services;
using Dradatec.Information.Services.Dtos.MisLogService;
using Dradatec.Information.WebBasics;
using Dradatec.WebFrame.Common;
using Dradatec.WebFrame.ManageUI.ViewModels;
namespace Dradatec.WebFrame.ManageUI.Controllers
{
    public class MisLogController : BaseController
    {
        private MisLogService service = new MisLogService();
        [HttpGet]
        public ViewResult Index(FindPageListInput input)
        {
            FindPageListOutput output = service.FindPageList(input);
            // The input filters are echoed back so the view can refill its search form and pager.
            return View("~/Views/ManageUI/MisLog/Index.cshtml", new MisLogViewModel { DatBegin = input.DatBegin, DatEnd = input.DatEnd, Oper = input.Oper, PageSize = input.PageSize, CurrPage = input.CurrPage, RecordCount = output.RecordCount, LogList = output.LogList });
        }     
    }
}
