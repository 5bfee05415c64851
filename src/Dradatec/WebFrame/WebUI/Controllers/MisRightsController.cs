/*
 * Manages the menu and page rights tree of the current project through JSON endpoints that call
 * commandBuilder directly. Work is scoped to CurrentProject: inserts force the project ID, updates
 * refuse an ID already owned by another project, and deletes go through FilterProject, whose null
 * result is treated as a record outside the project. Flags must be unique within a project, for
 * rights and for pages separately. Errors are thrown as ApiRuntimeException rather than returned,
 * and successes answer through SucJson.
 */
using Dradatec.Information.Refer;
using Dradatec.Information.Modules;
using Util.Mapping;
using Dradatec.Data.Command;
using Dradatec.Web.Attributes;
using Dradatec.Core.Exceptions;
using System;
using System.Web;
using System.Web.Mvc;
using System.Linq;
using Newtonsoft.Json;
using System.Data;

namespace Dradatec.WebFrame.WebUI.Controllers
{
    public class MisRightsController : BaseController
    {
        /// <summary>
        /// Http Get 首页
        /// </summary>
        public ActionResult Index(int menuID = 0)
        {
            int projectID = CurrentProject;
            // MenuList holds the selected node itself (ID equals menuID) plus its direct children
            // (MenuID equals menuID), ordered by Sort; with the default 0 it lists the rights
            // whose parent is 0.
            var model = new
            {
                CurrentMenu = menuID,
                CurrentProject = projectID,
                MenuList = commandBuilder.Select<MisRights>().Where(m => (m.MenuID == menuID || m.ID == menuID) && m.ProjectID == projectID).OrderBy( m => m.Sort ).ToList()
            };
            return View(model);
        }

        /// <summary>
        /// Ajax 新增
        /// </summary>
        [HttpPost]
        public JsonResult Add(MisRights rights)
        {
            int projectID = CurrentProject;
            rights.ProjectID = projectID;
            // The flag check runs before the transaction, so a duplicate aborts without writing
            // anything.
            if (commandBuilder.Count<MisRights>(m => m.ProjectID == projectID && m.Flag == rights.Flag) > 0)
            {
                throw new ApiRuntimeException("标识[" + rights.Flag + "]已被占用");
            }
            // 自动注册菜单
            InsertTrans( t => {
                t.Insert(rights);
                // A top-level menu is granted at once to the project's SysAdmin role by a
                // MisRoleExtend row inserted in the same transaction, so the right and its grant
                // are saved together; pages and child menus get no automatic grant.
                if (rights.Type == (int)MisMenuType.Menu && !rights.IsChild)
                {
                    MisRole role = t.Load<MisRole>(rights.ProjectID, "SysAdmin");
                    t.Insert(new MisRoleExtend()
                    {
                        RoleID = role.ID,
                        MenuID = rights.ID,
                        MenuParent = rights.MenuID,
                        Type = rights.Type
                    });
                }
            });
            return SucJson();
        }

        /// <summary>
        /// Ajax 更新
        /// </summary>
        [HttpPost]
        public JsonResult Update(MisRights rights)
        {
            int projectID = CurrentProject;
            // An ID that matches no row counts zero and passes, so this check rejects only IDs
            // owned by another project.
            if (commandBuilder.Count<MisRights>(m => m.ProjectID != projectID && m.ID == rights.ID) > 0)
            {
                // 避免跨项目关联
                throw new ApiRuntimeException("项目ID[" + rights.ID + "]无权访问");
            }
            rights.ProjectID = projectID;
            commandBuilder.Update(rights);
            return SucJson();
        }

        /// <summary>
        /// Ajax 删除
        /// </summary>
        [HttpPost]
        public JsonResult Delete( long id )
        {
            MisRights rights = FilterProject<MisRights>(id);
            if (rights == null)
            {
                // 避免跨项目关联
                throw new ApiRuntimeException("项目ID[" + id + "]无权访问");
            }
            // Deletion is refused while any right still names this one as its parent or any page
            // hangs under it; only a leaf with no pages reaches the stored procedure.
            if (commandBuilder.Count<MisRights>(m => m.MenuID == id) > 0)
            {
                throw new ApiRuntimeException("请先删除子菜单");
            }
            if (commandBuilder.Count<MisRightsPage>(m => m.RightsID == id) > 0)
            {
                throw new ApiRuntimeException("请先删除菜单下的页面");
            }
            commandBuilder.Excute("Exec DeleteMisRights @Value0;", rights.ID);
            // The parent's menu ID is sent back in the success response.
            return SucJson(rights.MenuID);
        }

        /// <summary>
        /// Ajax 页面-新增
        /// </summary>
        [HttpPost]
        public JsonResult AddPage(MisRightsPage page)
        {
            int projectID = CurrentProject;
            page.ProjectID = projectID;
            if (commandBuilder.Count<MisRightsPage>(m => m.ProjectID == projectID && m.Flag == page.Flag) > 0)
            {
                throw new ApiRuntimeException("标识[" + page.Flag + "]已被占用");
            }
            commandBuilder.Insert(page);
            return SucJson();
        }

        /// <summary>
        /// Ajax 页面-更新
        /// </summary>
        [HttpPost]
        public JsonResult UpdatePage(MisRightsPage page)
        {
            int projectID = CurrentProject;
            if (commandBuilder.Count<MisRightsPage>(m => m.ProjectID != projectID && m.ID == page.ID) > 0)
            {
                // 避免跨项目关联
                throw new ApiRuntimeException("项目ID[" + page.ID + "]无权访问");
            }
            // Only Flag and Name are copied onto the stored page, so its other columns keep their
            // saved values whatever the form posts.
            MisRightsPage model = commandBuilder.LoadByKey<MisRightsPage>(page.ID);
            model.Flag = page.Flag;
            model.Name = page.Name;
            commandBuilder.Update(model);
            return SucJson();
        }

        /// <summary>
        /// Ajax 页面-删除
        /// </summary>
        [HttpPost]
        public JsonResult DeletePage(long pageID)
        {
            MisRightsPage page = FilterProject<MisRightsPage>(pageID);
            if (page == null)
            {
                // 避免跨项目关联
                throw new ApiRuntimeException("项目ID[" + pageID + "]无权访问");
            }
            commandBuilder.Excute("Exec DeleteMisRightsPage @Value0;", pageID);
            return SucJson();
        }
    }
}
