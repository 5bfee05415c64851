/*
 * Administers the current project's roles: listing them with a name filter, creating, editing and
 * deleting them, and editing which menus and pages each role may reach through MisRoleExtend rows.
 * Each role ID arriving from the client is first checked against CurrentProject, mostly with
 * FilterProject, and a miss throws ApiRuntimeException. Creating a role and saving its rights each
 * run inside one InsertTrans transaction. Saving rights replaces the role's whole MisRoleExtend
 * set and then clears the rights cache. The Rights page joins stored grants with the project's
 * rights for names and order.
 */
using Util.Mapping;
using Dradatec.Data.Command;
using Dradatec.Information.Refer;
using Dradatec.Information.Modules;
using Dradatec.Web.Attributes;
using Dradatec.Core.Exceptions;
using System;
using System.Web;
using System.Web.Mvc;
using System.Collections.Generic;
using Dradatec.WebFrame.WebUI.Models;
using System.Linq;
using Newtonsoft.Json;

namespace Dradatec.WebFrame.WebUI.Controllers
{
    public class MisRoleController : BaseController
    {
        /// <summary>
        /// Http Get 首页
        /// </summary>
        public ActionResult Index( string Name )
        {
            int projectID = CurrentProject;
            ViewBag.Name = Name;
            MisRole[] items = null;
            // A blank or whitespace name lists every role of the project; otherwise only roles
            // whose Name contains the text are listed, both ordered by ID.
            if (string.IsNullOrWhiteSpace(Name))
            {
                items = commandBuilder.Select<MisRole>().Where(m => m.ProjectID == projectID).OrderBy(m => m.ID).ToArray();
            }
            else
            {
                items = commandBuilder.Select<MisRole>().Where(m => m.ProjectID == projectID && m.Name.Contains(Name)).OrderBy(m => m.ID).ToArray();
            }
            return View(items);
        }

        /// <summary>
        /// Http Get 新增
        /// </summary>
        public ActionResult Add()
        {
            return View();
        }

        /// <summary>
        /// Ajax 新增
        /// </summary>
        [HttpPost]
        public JsonResult Add( MisRole role )
        {
            int projectID = CurrentProject;
            role.ProjectID = projectID;
            // The flag must be unique among the project's roles, and the check runs before the
            // transaction starts.
            if (commandBuilder.Count<MisRole>(m => m.ProjectID == projectID && m.Flag == role.Flag) > 0)
            {
                throw new ApiRuntimeException("标识[" + role.Flag + "]已被占用");
            }
            InsertTrans( transaction => {
                transaction.Insert(role);
                // 自动注册菜单
                MisRights[] rights = transaction.Select<MisRights>().Where(m => m.ProjectID == projectID).ToArray();
                // The new role is granted every menu-type right of the project at once, and pages
                // are skipped; for example, a project with three menus and two pages gets three
                // MisRoleExtend rows for the role.
                foreach (MisRights right in rights)
                {
                    if (right.Type == (int)MisMenuType.Menu)
                    {
                        transaction.Insert(new MisRoleExtend()
                        {
                            RoleID = role.ID,
                            MenuID = right.ID,
                            MenuParent = right.MenuID,
                            Type = right.Type
                        });
                    }
                }
            });
            return SucJson();
        }

        /// <summary>
        /// Http Get 更新
        /// </summary>
        public ActionResult Update( int id)
        {
            MisRole item = FilterProject<MisRole>(id);
            if (item == null)
            {
                // 避免跨项目关联
                throw new ApiRuntimeException("项目ID[" + id + "]无权访问");
            }
            return View(item);
        }

        /// <summary>
        /// Ajax 更新
        /// </summary>
        [HttpPost]
        public JsonResult Update(MisRole role)
        {
            int projectID = CurrentProject;
            if (commandBuilder.Count<MisRole>(m => m.ProjectID != projectID && m.ID == role.ID) > 0)
            {
                // 避免跨项目关联
                throw new ApiRuntimeException("项目ID[" + role.ID + "]无权访问");
            }
            string flag = role.Flag;
            // The uniqueness check excludes the role's own ID, so saving without changing the flag
            // passes.
            if (commandBuilder.Count<MisRole>(m => m.ProjectID == projectID && m.Flag == flag && m.ID != role.ID) > 0)
            {
                throw new ApiRuntimeException("标识[" + flag + "]已被占用");
            }
            // The stored role is loaded and only Flag, Name and DataAuth are copied from the post,
            // with ProjectID forced to the current project.
            MisRole model = commandBuilder.LoadByKey<MisRole>(role.ID);
            model.ProjectID = projectID;
            model.Flag = role.Flag;
            model.Name = role.Name;
            model.DataAuth = role.DataAuth;
            commandBuilder.Update(model);
            return SucJson();
        }

        /// <summary>
        /// Ajax 删除
        /// </summary>
        [HttpPost]
        public JsonResult Delete(string idList)
        {
            CheckRoleList(idList);
            // The whole comma-separated string is handed to the stored procedure once every entry
            // has passed CheckRoleList.
            commandBuilder.Excute("Exec DeleteMisRole @Value0;", idList);
            return SucJson();
        }

        /// <summary>
        /// 校验角色列表属于当前项目
        /// </summary>
        private void CheckRoleList(string idList)
        {
            // Entries are split on commas, empty ones are dropped and each is trimmed, and every
            // one must parse as an int and belong to the current project; for "3, 5,,x", 3 and 5
            // are checked, then x fails to parse and throws, while a null or empty list has no
            // entries and passes.
            foreach (string value in (idList ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int roleID;
                if (!int.TryParse(value.Trim(), out roleID) || FilterProject<MisRole>(roleID) == null)
                {
                    // 避免跨项目关联
                    throw new ApiRuntimeException("项目ID[" + value + "]无权访问");
                }
            }
        }

        /// <summary>
        /// 绑定菜单和页面
        /// </summary>
        private void BindMenu( MisRoleExtend item, List<MisRights> rights, ref bool found )
        {
            // found only ever turns true, so after the loop it tells whether at least one grant
            // still matches an existing right; a grant whose right is gone gets a placeholder name
            // and DisOrder 0.
            MisRights right = rights.Where(m => m.ID == item.MenuID).FirstOrDefault();
            if (right != null)
            {
                found = true;
            }
            item.Name = right == null ? "无(菜单已删除)" : right.Name;
            item.DisOrder = right == null ? 0 : right.Sort;
        }

        /// <summary>
        /// Http Get 权限
        /// </summary>
        public ActionResult Rights( int roleID )
        {
            int projectID = CurrentProject;
            if (FilterProject<MisRole>(roleID) == null)
            {
                // 避免跨项目关联
                throw new ApiRuntimeException("项目ID[" + roleID + "]无权访问");
            }
            var top = commandBuilder.Select<MisRights>().Where(m => m.ProjectID == projectID).ToList();
            // Grants are split by Type, and anything that is not a page counts as a menu.
            var menus = commandBuilder.Select<MisRoleExtend>().Where(m => m.RoleID == roleID && m.Type != (int)MisMenuType.Page).ToList();
            var pages = commandBuilder.Select<MisRoleExtend>().Where(m => m.RoleID == roleID && m.Type == (int)MisMenuType.Page).ToList();
            bool menuKey = false, pageKey = false;
            foreach (var item in menus)
            {
                BindMenu(item, top, ref menuKey);
            }
            foreach (var item in pages)
            {
                BindMenu(item, top, ref pageKey);
            }
            // NewMenuID and NewPageID are one above the highest MenuID in each list (menu grants
            // with MenuIDs 4 and 9 give 10) and 0 when the list is empty; both lists are ordered
            // by DatCreate, then by the DisOrder that BindMenu filled in.
            MisRoleDto dto = new MisRoleDto()
            {
                Role = commandBuilder.LoadByKey<MisRole>(roleID),
                NewMenuID = menus.Count > 0 ? menus.Max(m => m.MenuID + 1) : 0,
                NewPageID = pages.Count > 0 ? pages.Max(m => m.MenuID + 1) : 0,
                MenuList = menus.OrderBy(m => m.DatCreate).ThenBy(m => m.DisOrder).ToList(),
                PageList = pages.OrderBy(m => m.DatCreate).ThenBy(m => m.DisOrder).ToList()
            };
            ViewBag.ProjectID = projectID;
            ViewBag.MenuKey = menuKey;
            ViewBag.PageKey = pageKey;
            return View(dto);
        }

        /// <summary>
        /// Ajax Post 权限-保存
        /// </summary>
        [HttpPost]
        public JsonResult Rights(MisRoleDto info)
        {
            if (FilterProject<MisRole>(info.Role.ID) == null)
            {
                // 避免跨项目关联
                throw new ApiRuntimeException("项目ID[" + info.Role.ID + "]无权访问");
            }
            if (info.MenuList != null)
            {
                foreach (MisRoleExtend item in info.MenuList)
                {
                    // RoleID is overwritten on every posted row with the checked role's ID, so the
                    // rows are filed under that role whatever RoleID they carried.
                    item.RoleID = info.Role.ID;
                }
            }
            if (info.PageList != null)
            {
                foreach (MisRoleExtend item in info.PageList)
                {
                    item.RoleID = info.Role.ID;
                }
            }
            // The role's existing grants are deleted and both posted lists inserted inside one
            // transaction, so the role ends up with exactly the posted set;
            // CacheHelper.ClearRights then drops the cached rights.
            InsertTrans(t => {
                t.Excute("delete from MisRoleExtend where RoleID = @Value0;", info.Role.ID);
                t.Insert<MisRoleExtend>(info.MenuList);
                t.Insert<MisRoleExtend>(info.PageList);
            });
            CacheHelper.ClearRights();
            return SucJson();
        }

        /// <summary>
        /// Http Get 菜单权限-提取
        /// </summary>
        public ActionResult Extend(int id)
        {
            ViewBag.ID = id;
            // The view receives the menu with this ID first, followed by its direct children
            // ordered by Flag descending.
            List<MisRights> menus = commandBuilder.Select<MisRights>().Where(m => m.ID == id).OrderBy(m => m.MenuID).ThenBy(m => m.Sort).ToList();
            List<MisRights> pages = commandBuilder.Select<MisRights>().Where(m => m.MenuID == id).OrderByDescending(m => m.Flag).ToList();
            menus.AddRange(pages);
            return View(menus);
        }

        /// <summary>
        /// Ajax Post 菜单权限-提取
        /// </summary>
        [HttpPost]
        public JsonResult Extend(string json)
        {
            MisRoleExtendDto role =  JsonConvert.DeserializeObject<MisRoleExtendDto>(json);
            if (FilterProject<MisRole>(role.RoleID) == null)
            {
                // 避免跨项目关联
                throw new ApiRuntimeException("项目ID[" + role.RoleID + "]无权访问");
            }
            List<MisRoleExtend> items = commandBuilder.Select<MisRoleExtend>().Where(m => m.RoleID == role.RoleID).ToList();
            // Each posted grant is matched to the role's stored row by MenuID, and only the six
            // action flags are copied; rows are updated one by one outside a transaction, so an
            // unmatched MenuID throws after the earlier rows are already saved.
            foreach (MisRoleExtend item in role.MisRoleExtendList)
            {
                MisRoleExtend model = items.Where(m => m.MenuID == item.MenuID).FirstOrDefault();
                if (model == null)
                {
                    throw new ApiRuntimeException("菜单未找到" + item.MenuID);
                }
                model.Add = item.Add;
                model.Del = item.Del;
                model.Update = item.Update;
                model.Query = item.Query;
                model.Menu = item.Menu;
                model.View = item.View;
                commandBuilder.Update(model);
            }
            return SucJson();
        }
    }
}
