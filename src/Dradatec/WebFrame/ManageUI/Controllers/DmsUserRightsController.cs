/*
 * Manages per-user rights records for dynamic modules. Index lists users with their rights level,
 * scope and catalog list, built by joining rights rows to MisUser through SQL fragments on
 * pageData. The Authorize post replaces all of one user's rights inside a single DbWriteScope by
 * deleting the existing rows and inserting each posted entry before committing. Delete removes
 * records by their own IDs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Newtonsoft.Json;
using Dradatec.Information.WebBasics;
using Dradatec.WebFrame.ManageUI.ViewModels;
using Dradatec.Datasource.Database;
using Dradatec.Datasource.Modules;
using Dradatec.Information.Entitys;
using Dradatec.Information.Services;
using Util.Mapping;

namespace Dradatec.WebFrame.ManageUI.Controllers
{
    /// <summary>
    /// 动态模块授权
    /// </summary>
    public class DmsUserRightsController : BaseController
    {
        /// <summary>
        /// 授权
        /// </summary>
        public ActionResult Index(DmsUserRightsModel dto)
        {
            // Viewing needs a role entry and a per-user rights record for the module, and neither
            // may have level None.
            var module = this.JurisdictionRoles.Find(m => m.ModuleID == dto.ModuleID);
            if (null == module || module.RightsLevel == RightsLevelEnum.None)
            {
                return new JsonResult { Data = new { status = false, message = "当前模块存在访问权限" } };
            }
            
            // 判断是否需要数据权限
            var right = new DmsUserRightsBLL().GetRightsByUserID(this.CurrentUser.UserID, module.ModuleID);
            if (null == right)
            {
               return new JsonResult { Data = new { status = false, message = "当前模块存在访问权限" } };
            }

            if (right.RightsLevel == RightsLevelEnum.None)
            {
                // 如果没有总权限
                return new JsonResult { Data = new { status = false, message = "当前模块存在访问权限" } };
            }

            dto.module = module;
            if (!string.IsNullOrEmpty(dto.SearchText))
            {
                // With search text, the matching users are found first. If there are none, the
                // page data is cleared and an empty list is shown.
                var user = new MisUserBll().Search(dto.SearchText).ToList();
                if (user.Count == 0)
                {
                    dto.pageData.Clear();
                    return View(dto);
                }
                // Alias o is the rights table and u is the user subquery. RightsID exposes the
                // rights row ID next to the user ID.
                dto.pageData.Join = "o INNER JOIN (select ID,UserName RealName from MisUser) u ON o.UserID = u.ID";
                dto.pageData.SelectClause = "u.ID,u.RealName,o.ID RightsID,o.RightsLevel,o.ScopeLevel,o.CatalogIDList";
                dto.pageData.OrderBy = "o.RightsLevel DESC";
                // The page size equals the number of matched users, so they all fit on one page.
                // Their IDs are passed to SearchJson in descending Level order.
                dto.pageData.PageSize = user.Count;
                dto.pageData.SearchJson(user.OrderByDescending(m => m.Model.Level).Select(m => m.ID).ToList());
            }
            else
            {
                dto.pageData.Join = "o INNER JOIN (select ID,UserName RealName from MisUser) u ON o.UserID = u.ID";
                dto.pageData.SelectClause = "u.ID,u.RealName,o.ID RightsID,o.RightsLevel,o.ScopeLevel,o.CatalogIDList";
                dto.pageData.OrderBy = "o.RightsLevel DESC";
            }

            dto.pageData.SessionKey = "userRights";
            // Totals are counted by swapping the select clause for COUNT(1) on the same query.
            dto.pageData.Count = str => { return str.SelectClause("COUNT(1)").Select<int>(); };
            return View(dto);
        }

        /// <summary>
        /// 授权
        /// </summary>
        public ActionResult Authorize(int userID)
        {
            var model = new DmsUserRightsModel();
           
            // Offers only dynamic modules that are covered by the current user's roles. It then
            // drops modules where the current user's own rights record, not the target user's, has
            // level None.
            var moduleList = new DmsModuleBll().Search(m => m.IsDynamicModule == true).Select(m=>m.ID).ToList();
            moduleList.RemoveAll(m => !this.JurisdictionRoles.Select(p => p.ModuleID).Contains(m));
            var rightsList= new DmsUserRightsBLL().Search(m => m.UserID == this.CurrentUser.UserID).ToList();
            foreach (var right in rightsList)
            {
                if (right.RightsLevel == RightsLevelEnum.None)
                { 
                    moduleList.Remove(right.ModuleID);
                    continue;
                }
            }
            model.moduleIDList = moduleList;
            model.userID = userID;
            model.user = new MisUserBll().GetByID(userID);
            // These are the target user's existing rights, loaded so the view can show the current
            // settings.
            model.rights = new DmsUserRightsBLL().GetRightsByUserID(userID);

            return View(model);
        }

        /// <summary>
        /// 授权
        /// </summary>
        [HttpPost]
        public JsonResult Authorize(int userID, string json)
        {
            var result = new JsonResult();
            try
            {
                // The JSON body must deserialize to a list of DmsUserRights. A malformed body
                // throws, and the catch reports it.
                var list = JsonConvert.DeserializeObject<List<DmsUserRights>>(json);
                // Super managers skip the check. Everyone else must pass DmsUserRights.Authorize
                // for the whole list.
                if (!Dradatec.Information.Refer.CacheHelper.GetRightsPages(this.CurrentUser.UserID).IsSuperManager && !new DmsUserRights().Authorize(this.CurrentUser.UserID, list))
                {
                    result.Data = new { status = false, message = "当前模块存在访问权限" };
                    return result;
                }
                //删除与授予在同一事务中提交
                DbWriteScope.Begin();
                new DmsUserRightsBLL().Delete(new WhereSqlClauseBuilder().AddItem("UserID", userID));
                foreach (var right in list)
                {
                    new DmsUserRightsBLL().AuthorizeUser(userID, right);
                }
                DbWriteScope.Commit();
                result.Data = new
                {
                    status = true,
                    message = "成功的授权"
                };

            }
            catch (Exception ex)
            {

                result.Data = new
                {
                    status = false,
                    message = "删除失败:" + ex.Message
                };
            }
            return result;
        }

        /// <summary>
        /// 删除
        /// </summary>
        [HttpPost]
        public JsonResult Delete(string idList)
        {
            var result = new JsonResult();
            try
            {
                // IDs are the rights rows' own IDs, not user IDs. A non-numeric entry throws and
                // is reported through the catch.
                var list = idList.Split(',').Select(m => int.Parse(m)).ToList();
            
                new DmsUserRightsBLL().Delete(new WhereSqlClauseBuilder().AddItem("ID", list));

                result.Data = new
                {
                    status = true,
                    message = "成功删除授权"
                };
            }
            catch (Exception ex)
            {
                result.Data = new
                {
                    status = false,
                    message = ex.Message
                };
            }
            return result;            
        }
    }
}
