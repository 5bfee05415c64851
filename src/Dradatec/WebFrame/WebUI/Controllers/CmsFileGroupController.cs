/*
 * Manages attachment groups, which are kept as a tree of parent and child records. Index loads the
 * whole tree with FindTree and hands it to the view through ViewBag. Add takes an optional parent
 * id for the form. The POST actions persist the bound group and report the outcome as JSON.
 */
using System;
using System.Web.Mvc;
using Dradatec.Contents.Modules;
using Dradatec.Information.Refer;
using Dradatec.WebFrame.WebUI.Models;

namespace Dradatec.WebFrame.WebUI.Controllers
{
    /// <summary>
    /// 附件分组控制器
    /// </summary>
    public class CmsFileGroupController : BaseController
    {
        #region 方法
        /// <summary>
        /// 获取权限项目名称
        /// </summary>
        protected override String GetAuthProjectName()
        {
            // Supplies the current session's project name to the base controller's
            // GetAuthProjectName hook.
            return CurrentSession.Project.ProjectName;
        }

        /// <summary>
        /// 首页
        /// </summary>
        /// <returns>动作结果</returns>
        public ActionResult Index()
        {
            // The tree goes to ViewBag.CategoryList rather than being the view model, so View is
            // called with no model.
            var model = new CmsFileGroup().FindTree();
            model.IsNull("暂无数据！");
            ViewBag.CategoryList = model;
            return View();
        }

        /// <summary>
        /// 添加扩展分组
        /// </summary>
        public ActionResult Add(Int32 id = 0)
        {
            // The id, which defaults to 0, is attached to the view through Tag for the add form.
            return View().Tag(id);
        }

        /// <summary>
        /// 添加扩展分组
        /// </summary>
        /// <param name="group">扩展分组对象</param>
        [HttpPost]
        [ValidateInput(false)]
        public JsonResult Add(CmsFileGroup group)
        {
            // A group posted without a parent gets ParentID 0, the same value the GET Add uses by
            // default.
            if (group.ParentID == null)
            {
                group.ParentID = 0;
            }
            return group.Insert().ToJsonResult();
        }

        /// <summary>
        /// 编辑扩展分组
        /// </summary>
        public ActionResult Update(Int32 id)
        {
            var model = new CmsFileGroup().Find(id);
            model.IsNull("指定标识的分类不存在！");
            return View(model);
        }

        /// <summary>
        /// 编辑扩展分组
        /// </summary>
        /// <param name="group">扩展分组对象</param>
        [HttpPost]
        [ValidateInput(false)]
        public JsonResult Update(CmsFileGroup group)
        {
            return group.Update().ToJsonResult();
        }

        /// <summary>
        /// 删除扩展分组
        /// </summary>
        [HttpPost]
        public JsonResult Delete(Int32 id)
        {
            // Unlike the other controllers, this deletes a single group by ID, using an entity
            // that has only ID set.
            return new CmsFileGroup { ID = id }.Delete().ToJsonResult();
        }
        #endregion
    }
}
