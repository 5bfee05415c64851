/*
 * Manages relation definitions between dynamic modules. Index lists the modules related to a
 * primary module, Add and Update show and save relation forms, and Delete removes relations by ID.
 * Access rests on membership in CurrentUser.JurisdictionRoles or on PermissionModel operation
 * checks. Module IDs are sorted by range: IDs 0 to 9, IDs -2 to -9, and -107 each change which
 * module is shown as primary and how moduleOne, moduleTwo and the type value are filled. Posts
 * return JSON with a status and a message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Dradatec.Datasource.Common;
using Dradatec.Information.WebBasics;
using Dradatec.WebFrame.ManageUI.ViewModels;
using Dradatec.Datasource.Modules;


namespace Dradatec.WebFrame.ManageUI.Controllers
{
    /// <summary>
    /// 动态模块关系管理
    /// </summary>
    public class DmsRelationController : BaseController
    {
        /// <summary>
        /// Index
        /// </summary>
        public ActionResult Index(DmsRelationModel model)
        {
            // 权限验证
            if (!PermissionModel.Operate(this.CurrentUser.JurisdictionRoles, OperateEnum.RelationView, OperateEnum.RelationEdit, OperateEnum.RelationDelete, model.primaryModuleID))
            {
                // The static Operate overload is given the view, edit and delete relation
                // operations for the primary module. When it returns false, the page is replaced
                // by a JSON error.
                return new JsonResult { Data = new { status = false, message = "当前模块存在访问权限" } };
            }
            // Collects the module on the other side of each relation that touches the primary
            // module. With primary 12 and relations 12→30 and 45→12 the list is [30, 45]; a self
            // relation 12→12 yields 12.
            var moduleIDList = new DmsRelationBll().Search(m =>
                                    (m.PrimaryModuleID == model.primaryModuleID
                                    || m.ForeignModuleID == model.primaryModuleID)
                                    ).Select(m => m.ForeignModuleID == model.primaryModuleID ? m.PrimaryModuleID : m.ForeignModuleID).ToList();

            // With search text, a separate where group matches RoleKey, ModuleKey or DisplayName
            // by LIKE and uses the Or condition. The RoleKey IN filter on the user's roles is
            // added as its own key.
            if (!string.IsNullOrEmpty(model.SearchText))
            {
                var whereKeys = model.pageData.AddWhereKeys();
                model.pageData.AddWhereKeys("RoleKey", string.Join(",", this.JurisdictionRoles.Select(m => m.RoleKey).ToList()), "IN");
                // 模块包含搜索条件                
                whereKeys.Keys.Add("RoleKey", model.SearchText, "LIKE");

                whereKeys.Keys.Add("ModuleKey", model.SearchText, "LIKE");
                whereKeys.Condition = WhereSqlClauseBuilder.LinkOptionEnum.Or;
                whereKeys.Keys.Add("DisplayName", model.SearchText, "LIKE");
               
            }
            else
            {
                // Without search text, only the RoleKey IN filter on the user's roles applies.
                model.pageData.AddWhereKeys("RoleKey", string.Join(",", this.JurisdictionRoles.Select(m => m.RoleKey).ToList()), "IN");
            }

            model.forType = 0;
            // Restricts the listing to the related module IDs gathered above, 100 per page,
            // ordered by ID.
            model.pageData.AddWhereKeys("ID", moduleIDList);
             model.pageData.PageSize = 100;
            model.pageData.OrderBy("ID");           
            model.pageData.SessionKey = "forModuleOne";
            // The page data gets its rows by passing its built query string to
            // DmsModuleBll.Search.
            model.pageData.Store = str => new DmsModuleBll().Search(str).ToList();

            // The primary module is loaded so the view can show it above the list.
            model.primaryModule = new DmsModuleBll().Find("ID",model.primaryModuleID);
            return View(model);    
        }       

        /// <summary>
        /// Add
        /// </summary>
        public ActionResult Add()
        {
            // A missing query value becomes 0 through Convert.ToInt32, which places it in the 0–9
            // range handled specially below.
            var primaryModuleID = Convert.ToInt32(this.HttpContext.Request["primaryModuleID"]);
            var foreignModuleID = Convert.ToInt32(this.HttpContext.Request["foreignModuleID"]);

            // The user must belong to a role covering the primary module before a new relation
            // form is shown.
            var module = this.CurrentUser.JurisdictionRoles.Find(m => m.ModuleID == primaryModuleID);
            if (null == module)
            {
                return new JsonResult { Data = new { status = false, message = "非关系模块\"" + primaryModuleID + "\"的成员,无法增加关系信息" } };
            }

            // type is 2 when primary is in 0–9, 1 when only foreign is, and 0 when neither is. For
            // example, primary 3 with foreign 20 gives type 2, with module 20 as both
            // primaryModule and primaryColumn. moduleOne and moduleTwo are module -107 when
            // primary is -107, the foreign module when primary is between -9 and -2, and null
            // otherwise. The form starts with one pair, StaffID equal to ID, and one update row
            // that takes no action.
            var model = new DmsRelationModel()
            {
                AllowRelationOption = new List<ItemTypeEnum> { ItemTypeEnum.Relevance },
                primaryModule = new DmsModuleBll().Find("ID", (primaryModuleID < 10 && primaryModuleID > -1 ? foreignModuleID : primaryModuleID).ToString()),
                type = (primaryModuleID < 10 && primaryModuleID > -1) ? 2 : !(primaryModuleID < 10 && primaryModuleID > -1) && !(foreignModuleID < 10 && foreignModuleID > -1) ? 0 : 1,
                moduleOne = primaryModuleID == -107 ? new DmsModuleBll().Find("ID", "-107") : (primaryModuleID < -1 && primaryModuleID > -10 ? new DmsModuleBll().Find("ID", foreignModuleID.ToString()) : null),
                moduleTwo = primaryModuleID == -107 ? new DmsModuleBll().Find("ID", "-107") : (primaryModuleID < -1 && primaryModuleID > -10 ? new DmsModuleBll().Find("ID", foreignModuleID.ToString()) : null),
                primaryColumn = (primaryModuleID < 10 && primaryModuleID > -1) ? foreignModuleID : primaryModuleID,
                foreignColumn = primaryModuleID == -107 ? -107 : -1,
                updateFields = new List<RelationUpdateModel> { new RelationUpdateModel { updateFieldOne = "", updateFieldTwo = "", updateOptionOne = ActionOptionEnum.Nothing, updateOptionTwo = ActionOptionEnum.Nothing } },
                fields = new List<RelationField> { new RelationField { DataOption = CompareOptionEnum.Equal, KeyOption = LogicOptionEnum.And, PrimaryField = "StaffID", ForeignField = "ID" } }
            };
            return View(model);
        }

        /// <summary>
        /// Add
        /// </summary>
        [HttpPost, ValidateInput(false)]
        public JsonResult Add(DmsRelation info)
        {
            var result = new JsonResult();
            try
            {
                // Both the primary and the foreign module must appear in the user's roles. The
                // message names the primary module if it is the one missing, otherwise the foreign
                // module.
                var primaryModuleID = info.PrimaryModuleID;
                var module = this.CurrentUser.JurisdictionRoles.Find(m => m.ModuleID == primaryModuleID);
                if (null == module || null == this.CurrentUser.JurisdictionRoles.Find(m => m.ModuleID == info.ForeignModuleID))
                {
                    result.Data = new { status = false, message = "非关系模块\"" + (null == module ? primaryModuleID : info.ForeignModuleID) + "\"的成员,无法增加关系信息" };
                    return result;
                }

                var request = new ReadIntermediaryModel();

                // The primary module's AllowAdd setting decides the outcome: No refuses, Own
                // checks ownership of every field pair, and any other value saves without further
                // checks.
                if (module.AllowAdd == AllowAddEnum.No)
                {
                    result.Data = new
                    {
                        status = false,
                        message = "不允许增加关系数据"
                    };
                    return result;
                }
                else if (module.AllowAdd == AllowAddEnum.Own)
                {
                    foreach (var item in info.fields)
                    {
                        // When a module is related to itself, a pair that links a field to the
                        // same field is refused.
                        if (info.PrimaryModuleID == info.ForeignModuleID)
                        {
                            if (item.PrimaryField.Equals(item.ForeignField))
                            {
                                result.Data = new
                                {
                                    status = false,
                                    message = "关系两方为同一模块,并且字段一样时,不允许增加关系数据"
                                };
                                return result;
                            }
                        }
                        // Above 10, the primary side's field value is looked up, and at 10 or
                        // below the foreign side's. In either case the found value must equal the
                        // current user's ID as a string.
                        if (primaryModuleID > 10)
                        {
                            request.FindKey(info.PrimaryModuleID, item.PrimaryField, item.PrimaryValue);
                            var response = request.Service.Find(request);
                            if (response.Data != this.CurrentUser.ID.ToString())
                            {
                                result.Data = new
                                {
                                    status = false,
                                    message = "只允许增加自己的关系数据"
                                };
                                return result;
                            }
                        }
                        else
                        {
                            request.FindKey(info.ForeignModuleID, item.ForeignField, item.ForeignValue);
                            var response = request.Service.Find(request);
                            if (response.Data != this.CurrentUser.ID.ToString())
                            {
                                result.Data = new
                                {
                                    status = false,
                                    message = "只允许增加自己的关系数据"
                                };
                                return result;
                            }
                        }
                    }

                }
                // The relation is saved only after every field pair passes the checks for its
                // AllowAdd case.
                info.Save();
                result.Data = new
                {
                    status = true,
                    message = "关系添加成功"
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
        
        /// <summary>
        /// Update 
        /// </summary>
        public ActionResult Update(int id)
        {
            // 获取高级关系信息
            var rel = new DmsRelationBll().GetByID(id);
            // Field pairs and their update settings are both ordered by CompareOption, so the two
            // lists line up index by index. type uses the same ranges as in Add. moduleOne is
            // filled for primary IDs -9 to -2 or -107, and moduleTwo for foreign ID -107.
            var model = new DmsRelationModel()
            {
                AllowRelationOption = new List<ItemTypeEnum> { ItemTypeEnum.Relevance },
                info = rel,
                fields = rel.AllFields.OrderBy(m => m.CompareOption).ToList(),
                primaryModule = new DmsModuleBll().Find(new WhereSqlClauseBuilder().AddItem("ID", rel.PrimaryModuleID)),
                type = (rel.PrimaryModuleID < 10 && rel.PrimaryModuleID > -1) ? 2 : !(rel.PrimaryModuleID < 10 && rel.PrimaryModuleID > -1) && !(rel.ForeignModuleID < 10 && rel.ForeignModuleID > -1) ? 0 : 1,
                moduleOne = ((rel.PrimaryModuleID < -1 && rel.PrimaryModuleID > -10) || (rel.PrimaryModuleID == -107)) ?
                new DmsModuleBll().Find(new WhereSqlClauseBuilder().AddItem("ID", rel.PrimaryModuleID)) : null,
                moduleTwo = rel.ForeignModuleID == -107 ? new DmsModuleBll().Find(new WhereSqlClauseBuilder()
                .AddItem("ID", rel.ForeignModuleID)) : null,
                updateFields = rel.AllFields.OrderBy(m => m.CompareOption).Select(p => new RelationUpdateModel()
                {
                    updateOptionOne = p.ActionOptionOne,
                    updateOptionTwo = p.ActionOptionTwo,
                    updateFieldOne = p.UpdateFieldOne,
                    updateFieldTwo = p.UpdateFieldTwo,
                }).ToList()
            };

            // For a primary of -107, the relation is flipped so that the other module appears as
            // primary. The old foreign ID becomes primary and the request's primaryModuleID
            // becomes foreign. AttachField serves as temporary storage while PrimaryField and
            // ForeignField are swapped. type and moduleOne were computed above from the unflipped
            // IDs.
            if (rel.PrimaryModuleID == -107)
            {
                int primaryModuleID = Convert.ToInt32(this.HttpContext.Request["primaryModuleID"]);
                rel.PrimaryModuleID = rel.ForeignModuleID;
                rel.ForeignModuleID = primaryModuleID;
                foreach (var p in rel.AllFields.OrderBy(m => m.CompareOption))
                {
                    p.AttachField = p.PrimaryField;
                    p.PrimaryField = p.ForeignField;
                    p.ForeignField = p.AttachField;
                }
            }
            return View(model);
        }

        /// <summary>
        /// Update
        /// </summary>
        [HttpPost, ValidateInput(false)]
        public JsonResult Update(DmsRelation info)
        {
            var result = new JsonResult();
            try
            {
                // Checks the stored primary module of the relation with this ID plus the posted
                // primary and foreign modules. Every one of them needs RelationEdit, and with no
                // stored match only the two posted IDs are checked.
                var moduleIDList = new DmsRelationBll().Search(m => m.ID == info.ID).Select(m => m.PrimaryModuleID).ToList();
                moduleIDList.AddRange(new[] { info.PrimaryModuleID, info.ForeignModuleID });
                if (!moduleIDList.All(id => PermissionModel.Instance.Operate(this.JurisdictionRoles, OperateEnum.RelationEdit, id)))
                {
                    result.Data = new { status = false, message = "当前模块存在访问权限" };
                    return result;
                }
                info.Save();
                result.Data = new
                {
                    status = true,
                    message = "关系更新成功"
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

        /// <summary>
        /// Delete
        /// </summary>
        [HttpPost]
        public JsonResult Delete(string idList)
        {
            var result = new JsonResult();
            // An entry such as "3,x" makes int.Parse throw. This action has no catch, so the
            // exception is not turned into a JSON reply.
            var list = idList.Split(',').Select(m => int.Parse(m)).ToList();
            // Each stored relation among the IDs needs RelationDelete on its primary module. IDs
            // that match no relation are not checked, and if nothing matches, All returns true.
            if (!new DmsRelationBll().Search(m => list.Contains(m.ID)).All(m => PermissionModel.Instance.Operate(this.JurisdictionRoles, OperateEnum.RelationDelete, m.PrimaryModuleID)))
            {
                result.Data = new { status = false, message = "当前模块存在访问权限" };
                return result;
            }
            // Deletes all requested IDs in one call after the permission check passes.
            new DmsRelationBll().Delete(list.ToArray());
            result.Data = new
            {
                status = true,
                message = "关系列表中不含指定的关系"
            };
            return result;
        }       
    }
}
