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
        private MisLogService logto;
        [HttpGet]
        public ViewResult Index(FindPageListInput input)
        {
            return View();
        }     
    }
}
