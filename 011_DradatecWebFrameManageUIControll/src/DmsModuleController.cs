using System;
using System.Collections.Generic;

using System.Web.Mvc;


using Util12;
using Util.Web;
using Util.Data.Entity;
using Util.EntityMapping;
using Util.Common;

using Dradatec.Application.AppManage;
using Dradatec.Application.Common;


using Dradatec.Information.WebBasics;
using Dradatec.SystemInformation.Model;
using Dradatec.SystemInformation.BLL;
using Dradatec.Document.WebUI;
using Dradatec.Datasource;
using Dradatec.Datasource.DataTable;
using Dradatec.Datasource.Connection;
using Dradatec.Datasource.Modules;
using Dradatec.Datasource.Common;
using Dradatec.Datasource.Formula;
using Dradatec.WebFrame.ManageUI.ViewModels;
using Dradatec.Datasource.Relations;
using System.Web.UI;
using Newtonsoft.Json;

using Dradatec.Information.Services;
namespace Dradatec.WebFrame.ManageUI.Controllers
{
    #region 模型管理

    /// <summary>
    /// 模型管理
    /// </summary>
    public class DmsModuleController : BaseController
    {
        #region 模型管理 List
        /// <summary>
        /// 模型管理 List
        /// </summary>
        /// <param name="model">模型</param>
        /// <returns></returns>
        public ActionResult Index(DmsModuleModel model)
        {
            return View();
        }
        #endregion

        #region 添加
        /// <summary>
        /// This GET overload only renders the form. The HttpPost attribute on the next overload is
        /// what lets MVC choose between the two Add actions.
        /// </summary>
        public ActionResult Add()
        {
            return View();
        }
        /// <summary>
        /// ValidateInput(false) turns off ASP.NET request validation for this action, so posted
        /// model fields that contain markup or script-like text reach the binder instead of being
        /// rejected with an error.
        /// </summary>
        [HttpPost, ValidateInput(false)]
        public JsonResult Add(DmsModule info)
        {
            return null;
        }
        #endregion

        #region 修改
        /// <summary>
        /// MVC routes GET here and POST to the overload below.
        /// </summary>
        public ActionResult Update(int id)
        {

            return View();
        }
        /// <summary>
        /// As with Add, request validation is off here, so posted fields containing markup are
        /// bound as they are.
        /// </summary>
        [ValidateInput(false)]
        [HttpPost]
        public JsonResult Update(DmsModule info)
        {
            return null;
        }
        #endregion


        #region 模型管理 删除
        /// <summary>
        /// 模型管理 删除
        /// </summary>
        /// <param name="idList"></param>
        /// <returns></returns>
        public JsonResult Delete(string idList)
        {
            return null;
        }
        #endregion
    }
    #endregion
}
