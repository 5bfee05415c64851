/*
 * Handles the admin pages for module records: it lists them, shows add and edit forms, and takes
 * posted adds, edits and deletes, answering each post with a JSON status and message. Add and
 * Update first run Check on the posted record. After a save, they clear the cached system field
 * list for the record's table name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Util.Database;

using System.Web.Mvc;





using Dradatec.Information.WebBasics;
using Dradatec.Datasource;
using Dradatec.Datasource.Modules;
using Dradatec.Datasource.Common;
using Dradatec.WebFrame.ManageUI.ViewModels;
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
            // The list is sorted by Sort ascending, and records with the same Sort are ordered by
            // ID.
            model.List = new DmsModule().Query(null).SortAsc("Sort").SortAsc("ID").ToList();
            return View(model);
        }
        #endregion

        #region 添加
        public ActionResult Add()
        {
            return View();
        }
        [HttpPost, ValidateInput(false)]
        public JsonResult Add(DmsModule info)
        {
            string error = Check(info);
            if (error != null)
                return Json(new { status = false, message = error });
            // The server sets ID to 0 and the creation time, so any values posted for them are
            // ignored.
            info.ID = 0;
            info.DatCreate = DateTime.Now;
            info.Insert();
            // The cached system field list for this table name is cleared so that later reads
            // reflect the new module.
            DataHelper.ClearCacheSystemFieldList(info.TabName);
            return Json(new { status = true, message = "成功添加模型" });
        }
        #endregion

        #region 修改
        public ActionResult Update(int id)
        {
            var info = new DmsModule().GetModelByID(id);
            if (info == null)
                return Json(new { status = false, message = "模型不存在" });
            return View(info);
        }
        [ValidateInput(false)]
        [HttpPost]
        public JsonResult Update(DmsModule info)
        {
            var old = new DmsModule().GetModelByID(info.ID);
            // When the record is missing, Check is skipped, so old is never null once the code
            // reaches the line that reads old.DatCreate.
            string error = old == null ? "模型不存在" : Check(info);
            if (error != null)
                return Json(new { status = false, message = error });
            // The stored creation time is kept and the posted one is ignored.
            info.DatCreate = old.DatCreate;
            info.Update();
            DataHelper.ClearCacheSystemFieldList(info.TabName);
            return Json(new { status = true, message = "成功修改模型" });
        }
        #endregion


        #region 模型管理 删除
        /// <summary>
        /// 模型管理 删除
        /// </summary>
        /// <param name="idList"></param>
        /// <returns></returns>
        [HttpPost]
        public JsonResult Delete(string idList)
        {
            // Empty entries are dropped, so "3,,5" gives [3,5]; a non-numeric entry such as "3,x"
            // makes int.Parse throw.
            var ids = (idList ?? "").Split(',').Where(m => m.Trim().Length > 0).Select(m => int.Parse(m)).ToArray();
            if (ids.Length == 0)
                return Json(new { status = false, message = "请选择要删除的模型" });
            // The id array is passed as a parameter rather than joined into the SQL text.
            int count = new DmsModule().Delete(new SqlBuilder().Append("WHERE ID IN @ids", new { ids }));
            // Status is true only when at least one row was deleted.
            return Json(new { status = count > 0, message = count > 0 ? "成功删除" + count + "个模型" : "模型不存在" });
        }

        /// <summary>
        /// 模型的必填项与表名
        /// </summary>
        string Check(DmsModule info)
        {
            // Checks run in order (title, table name, primary key) and the first failure's message
            // is returned; null means the record is valid.
            if (string.IsNullOrWhiteSpace(info.Title)) return "请输入模型名称";
            if (string.IsNullOrWhiteSpace(info.TabName) || !DataHelper.IsValidTable(info.TabName)) return "表名不符合命名规范";
            if (string.IsNullOrWhiteSpace(info.PrimaryKey)) return "请输入主键列";
            return null;
        }
        #endregion
    }
    #endregion
}
