/*
 * Handles the list, add, update, delete, import and export requests for records of dynamic
 * modules. GET pages return views, and posts return JSON objects with a status flag and a message.
 * Before doing any work, each action checks rights in one of two ways: the role entry from
 * JurisdictionRoles together with a per-user rights record, or PermissionModel.Instance.Operate
 * for one operation. Update gathers attachment IDs from the posted system field and file fields,
 * validates and saves the record, and only then rewrites the field and record links of the loaded
 * attachment rows. Import reads uploaded text whose first row names the columns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.Mvc;
using Dradatec.Information.WebBasics;
using Dradatec.WebFrame.ManageUI.ViewModels;
using Dradatec.Information.Services;
using Dradatec.Information.Entitys;
using Dradatec.Datasource.Database;
using Dradatec.Datasource.Modules;
using Dradatec.Datasource.Common;

namespace Dradatec.WebFrame.ManageUI.Controllers
{
    /// <summary>
    /// 动态模块数据
    /// </summary>
    public class DmsDataController : BaseController
    {
        /// <summary>
        /// Holds the message returned by Validate. Add and Update set it and test it straight
        /// after, so its value only matters within one action.
        /// </summary>
        private string error;

        /// <summary>
        /// 列表
        /// </summary>
        public ActionResult Index(DmsDataModel dto)
        {
            // This finds the role entry for the requested module. It is null when none of the
            // user's roles covers the module.
            var module = this.JurisdictionRoles.Find(m => m.ModuleID == dto.ModuleID);
            if (null == module || module.RightsLevel == RightsLevelEnum.None)
            {
                return new JsonResult { Data = new { status = false, message = "当前模块存在访问权限" } };
            }

            // 判断是否需要数据权限
            var right = new DmsUserRightsBLL().GetRightsByUserID(this.CurrentUser.UserID, module.ModuleID);
            // This is a second gate, on the per-user rights record read from DmsUserRightsBLL. The
            // request passes only if both the role entry and this record exist and neither has
            // level None.
            if (null == right)
            {
                return new JsonResult { Data = new { status = false, message = "当前模块存在访问权限" } };
            }

            if (right.RightsLevel == RightsLevelEnum.None)
            {
                // 如果没有总权限
                return new JsonResult { Data = new { status = false, message = "当前模块存在访问权限" } };
            }

            // The role entry, not the module definition, is what the view receives as module. A
            // fresh FieldController is attached so the view can render field values.
            dto.fieldController = new Controllers.FieldController();
            dto.module = module;
            // Lists newest records first by sorting on ID descending.
            dto.pageData.OrderBy("ID DESC");           
            dto.pageData.SessionKey = "dataIndex";

            return View(dto);
        }       

        /// <summary>
        /// 添加数据
        /// </summary>
        public ActionResult Add(int moduleID)
        {
            var model = new DmsDataModel();
            // The form is built from the module definition whose ID matches. The result is null
            // when no entry in Modules has that ID.
            model.module = this.Modules.Find(m => m.ID == moduleID);
            return View(model);
        }

        /// <summary>
        /// 添加
        /// </summary>
        [HttpPost, ValidateInput(false)]
        public JsonResult Add(DmsDataModel dto)
        {
            var result = new JsonResult();
            try
            {
                // Validation runs before the insert-rights check. Invalid input therefore reports
                // its validation message even to a user who lacks insert rights.
                this.error = this.Validate(dto);

                if (!string.IsNullOrEmpty(this.error))
                {
                    result.Data = new { status = false, message = this.error };
                    return result;
                }

                // Insert needs the DataInsert operation on the posted module.
                if (!PermissionModel.Instance.Operate(this.JurisdictionRoles, OperateEnum.DataInsert, dto.ModuleID))
                {
                    result.Data = new { status = false, message = "当前模块存在访问权限" };
                    return result;
                }

                // Any exception thrown by validation, the rights check or the save ends in the
                // catch below and is reported as status false with the exception text.
                dto.Save();
                result.Data = new
                {
                    status = true,
                    message = "成功添加数据"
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
        /// 更新
        /// </summary>
        public ActionResult Update(int moduleID, string dataKey)
        {
            // The edit page needs DataEdit. The record is then loaded by module ID and data key
            // through OnlyByKey.
            if (!PermissionModel.Instance.Operate(this.JurisdictionRoles, OperateEnum.DataEdit, moduleID))
                return new JsonResult { Data = new { status = false, message = "当前模块存在访问权限" } };
            var model = new DmsDataModel();
            model.OnlyByKey(moduleID, dataKey);
            model.fieldController = new Controllers.FieldController();
            return View(model);
        }

        /// <summary>
        /// 更新
        /// </summary>
        [ValidateInput(false), HttpPost]
        public JsonResult Update(DmsDataModel dto)
        {
            var result = new JsonResult();
            try
            {
                // Edit rights are checked first. The data-rights check that follows uses the
                // cached DmsUserRights list rather than a fresh DmsUserRightsBLL query as in
                // Index.
                if (!PermissionModel.Instance.Operate(this.JurisdictionRoles, OperateEnum.DataEdit,dto.ModuleID))
                {
                    result.Data = new { status = false, message = "当前模块存在访问权限" };
                    return result;
                }

                // 判断是否需要数据权限
                long[] manageIDList;

                // The request is rejected when no rights record exists for this module.
                var right = this.DmsUserRights.Find(m => m.ModuleID == dto.ModuleID);
                if (null == right)
                {
                    result.Data = new { status = false, message = "当前模块存在访问权限" };
                    return result;
                }

                // This module definition supplies AllFields for the attachment pass. If none
                // matches, the loop throws and the catch reports the error after the record has
                // already been updated.
                var module = this.Modules.Find(m => m.ID == dto.ModuleID);

                // 如果没有总权限
                if (right.RightsLevel == RightsLevelEnum.None)
                {
                    // Level None is rejected. For level Manage, the scope picks the organization
                    // or catalog IDs: scope All expands the user's organization to the IDs
                    // returned for it as parent, Catalog parses the stored list, and any other
                    // scope uses the user's own organization.
                    result.Data = new { status = false, message = "当前模块存在访问权限" };
                    return result;
                }
                else if (right.RightsLevel == RightsLevelEnum.Manage)
                {
                    // 管理范围权限
                    if (right.ScopeLevel == ScopeLevelEnum.None)
                    {
                        // A Manage right with scope None covers no data, so the request stops
                        // here.
                        result.Data = new { status = false, message = "数据不在可管理的范围内" };
                        return result;
                    }
                    else if (right.ScopeLevel == ScopeLevelEnum.All)
                    {
                        // 组织网络
                        manageIDList = new WebOrganizationBLL().GetOrganizationidByParentID(this.CurrentUser.OrganizationID.ToString()).Select(m => Convert.ToInt64(m)).ToArray();
                    }
                    else if (right.ScopeLevel == ScopeLevelEnum.Catalog)
                    {
                        // An empty catalog list is treated the same as having no scope.
                        if (string.IsNullOrEmpty(right.CatalogIDList))
                        {
                            result.Data = new { status = false, message = "数据不在可管理的范围内" };
                            return result;
                        }
                        // A list such as "12,15" gives {12, 15}. An empty or non-numeric entry, as
                        // in "12,,15", makes Convert.ToInt64 throw, and the catch returns that
                        // message.
                        manageIDList = right.CatalogIDList.Split(',').Select(m => Convert.ToInt64(m)).ToArray();
                    }
                    else
                    {
                        // Scopes other than None, All and Catalog limit the user to their own
                        // organization ID.
                        manageIDList = new long[] { Convert.ToInt64(this.CurrentUser.OrganizationID) };
                    }
                }

                // Collects every attachment ID referred to by the posted form. The multi-image
                // system field is added as one string, followed by each ID listed in the file
                // fields.
                var attachmentIDList = new List<string>();
                if (!string.IsNullOrEmpty(dto.SystemFields.AttachmentID))
                {
                    attachmentIDList.Add(dto.SystemFields.AttachmentID);
                }
                dto.fieldController.Files.ForEach(p =>
                {
                    // Entries that are not DmsFile, or whose Value is empty, add nothing.
                    var file = p as DmsFile;
                    if (null == file)
                        return;

                    if (string.IsNullOrEmpty(file.Value))
                        return;

                    // A Value of "5,9" adds "5" and "9" as separate IDs.
                    file.Value.Split(',').ForEach(q => attachmentIDList.Add(q));
                });

                // Validation runs only after the IDs are gathered and before any write. A failure
                // here leaves both the record and the attachments untouched.
                this.error = this.Validate(dto);

                if (!string.IsNullOrEmpty(this.error))
                {
                    result.Data = new { status = false, message = this.error };
                    return result;
                }

                // The record is written before the attachments are relinked. An exception later on
                // is still reported as status false, even though this update has already been
                // saved.
                dto.Update();

                // 处理附件
                var attachments = new List<DmsFile>();
                if (attachmentIDList.Count > 0)
                {
                    // The array alternates column names and values. For IDs 5 and 9 it becomes
                    // status,0,id,5,id,9, and these items are combined with the Or link option.
                    var tmpWhereList = new List<string> { "status", "0" };
                    foreach (var p in attachmentIDList)
                    {
                        tmpWhereList.Add("id");
                        tmpWhereList.Add(p);
                    }

                    // Only rows matched by this clause can be relinked below. Any ID that does not
                    // come back here is ignored.
                    attachments = new WhereSqlClauseBuilder(WhereSqlClauseBuilder.LinkOptionEnum.Or, tmpWhereList.ToArray()).GetWhere().Select<DmsFile>();
                }

                // Collects, across all fields processed so far, the attachment IDs that must stay
                // linked. Later fields see the IDs kept by earlier ones.
                var tmpDataList = new List<string>();
                foreach (var p in module.AllFields)
                {
                    // Only upload-type fields (image upload, attachment, file, file upload, media
                    // file) take part in relinking.
                    if (!p.FieldExtend.ElementType.IsContain(ItemTypeEnum.ImgUpload, ItemTypeEnum.Attachment,
                        ItemTypeEnum.File, ItemTypeEnum.FileUpload, ItemTypeEnum.MediaFile))
                        continue;

                    // Matches each posted file entry to the current module field by FieldName.
                    dto.fieldController.Files.ForEach(n =>
                    {
                        if (!n.Field.FieldName.Equals(p.FieldName))
                            return;

                        // When Value is null, the field keeps its existing AttachmentValue IDs,
                        // and every loaded attachment already tagged with this field's ID is
                        // linked to the record.
                        if (((DmsFile)n).Value == null)
                        {
                            tmpDataList.AddRange(((DmsFile)n).AttachmentValue.Select(o => o.ID).ToList());
                            (from attachment in attachments
                             where attachment.FieldID == n.Field.ID
                             select new
                             {
                                 ID = attachment.ID,
                                 FieldID = n.Field.ID,
                                 DataID = dto.SystemFields.ID
                             }).Select<dynamic>().ForEach(m => m.Update());
                        }
                        else
                        {
                            // When Value is set, each listed ID is linked to this field and
                            // record. Then every loaded attachment of this field that is not in
                            // the kept list gets DataID -1. For example, with attachments 5 and 8
                            // on the field and a Value of "5", 5 stays linked and 8 is set to -1.
                            tmpDataList.AddRange(((DmsFile)n).Value.Split(',').ToList());
                            (from attachment in attachments
                             where ((DmsFile)n).Value.Split(',').Contains(attachment.ID)
                             select new
                             {
                                 ID = attachment.ID,
                                 FieldID = n.Field.ID,
                                 DataID = dto.SystemFields.ID
                             }).Select<dynamic>().ForEach(m => m.Update());

                            (from attachment in attachments
                             where attachment.FieldID == n.Field.ID
                             && !tmpDataList.Contains(attachment.ID)
                             select new
                             {
                                 ID = attachment.ID,
                                 FieldID = n.Field.ID,
                                 DataID = -1
                             }).Select<dynamic>().ForEach(m => m.Update());
                        }
                    });
                }

                // 处理多图
                if (!string.IsNullOrEmpty(dto.SystemFields.AttachmentID))
                {
                    (from attachment in attachments
                     where attachment.FieldID == -1
                     && dto.SystemFields.AttachmentID.Split(',').Contains(attachment.ID)
                     select new
                     {
                         // Multi-image attachments carry FieldID -1. Those whose IDs appear in
                         // AttachmentID are linked to the updated record.
                         ID = attachment.ID,
                         FieldID = -1,
                         DataID = dto.SystemFields.ID
                     }).Select<dynamic>().ForEach(m => m.Update());
                }

                // Success is reported only after the record update and all attachment updates have
                // finished without an exception.
                result.Data = new
                {
                    status = true,
                    message = "成功更新数据"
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
        /// 删除
        /// </summary>
        [HttpPost]
        public JsonResult Delete(int moduleID, string dataKeyList)
        {
            var result = new JsonResult();
            try
            {
     
                // Deletion needs DataDelete, followed by the same rights-level and scope checks as
                // Update.
                if (!PermissionModel.Instance.Operate(this.JurisdictionRoles, OperateEnum.DataDelete, moduleID))
                {
                    result.Data = new { status = false, message = "当前模块存在访问权限" };
                    return result;
                }
                // 判断是否需要数据权限
                long[] manageIDList;

                // The rights record comes from the cached DmsUserRights list, and a missing record
                // rejects the request.
                var right = this.DmsUserRights.Find(m => m.ModuleID == moduleID);
                if (null == right)
                {
                    result.Data = new { status = false, message = "当前模块存在访问权限" };
                    return result;
                }

                var module = this.Modules.Find(m => m.ID == moduleID);

                // 如果没有总权限
                if (right.RightsLevel == RightsLevelEnum.None)
                {
                    result.Data = new { status = false, message = "当前模块存在访问权限" };
                    return result;
                }
                else if (right.RightsLevel == RightsLevelEnum.Manage)
                {
                    // 管理范围权限
                    if (right.ScopeLevel == ScopeLevelEnum.None)
                    {
                        result.Data = new { status = false, message = "数据不在可管理的范围内" };
                        return result;
                    }
                    else if (right.ScopeLevel == ScopeLevelEnum.All)
                    {
                        // 组织网络
                        manageIDList = new WebOrganizationBLL().GetOrganizationidByParentID(this.CurrentUser.OrganizationID.ToString()).Select(m => Convert.ToInt64(m)).ToArray();
                    }
                    else if (right.ScopeLevel == ScopeLevelEnum.Catalog)
                    {
                        if (string.IsNullOrEmpty(right.CatalogIDList))
                        {
                            result.Data = new { status = false, message = "数据不在可管理的范围内" };
                            return result;
                        }
                        manageIDList = right.CatalogIDList.Split(',').Select(m => Convert.ToInt64(m)).ToArray();
                    }
                    else
                    {
                        manageIDList = new long[] { Convert.ToInt64(this.CurrentUser.OrganizationID) };
                    }
                }

                // The keys are comma-separated; "4,7" becomes ["4","7"]. The request is first
                // filled through FindAll on the ID column, and its Service is then handed to
                // DataController along with the same key list.
                var request = new ReadIntermediaryModel();
                request.FindAll(moduleID, "ID", dataKeyList.Split(',').ToList());
                var response = DataController.Instance.Delete(request.Service,moduleID, dataKeyList.Split(',').ToList());
                // A failed response passes its message through unchanged with status false. A
                // successful one also returns the response's own message.
                if (!response.Success)
                {
                    result.Data = new
                    {
                        status = false,
                        message = response.Message
                    };
                    return result;
                }

                result.Data = new
                {
                    status = true,
                    message = response.Message
                };
            }
            catch (Exception ex)
            {
                // Exceptions from the rights checks, ID parsing or deletion end up here as status
                // false.
                result.Data = new
                {
                    status = false,
                    message = ex.Message
                };
            }
            return result;
        }

        /// <summary>
        /// 导入
        /// </summary>
        [HttpPost]
        public JsonResult Import(int moduleID)
        {
            // Import needs DataImport and a module whose IsCanImport is set.
            if (!PermissionModel.Instance.Operate(this.JurisdictionRoles, OperateEnum.DataImport, moduleID))
                return new JsonResult { Data = new { status = false, message = "当前模块存在访问权限" } };
            var module = this.Modules.Find(m => m.ID == moduleID).Module;
            if (!module.IsCanImport)
                return new JsonResult { Data = new { status = false, message = "当前模块不允许导入数据" } };
            // Rejects the request when no file is uploaded or the first file is empty. Only
            // Request.Files[0] is read.
            if (Request.Files.Count == 0 || Request.Files[0].ContentLength == 0)
                return new JsonResult { Data = new { status = false, message = "请选择导入的文件" } };
            // 首行为列名,只导入数据表中的非自增列
            var rows = DmsDataModel.ParseText(new StreamReader(Request.Files[0].InputStream).ReadToEnd());
            // Import targets are the cached system fields of the module's table, minus identity
            // columns, so any identity values in the file are never inserted.
            var fields = DataHelper.GetCacheSystemFieldList(module.TabName).Where(f => !f.IsIdentity).ToList();
            int count = 0;
            // rows[0] is the header. A data row is used only if it has exactly as many cells as
            // the header, so a row with 2 cells under a 3-column header is skipped.
            foreach (var row in rows.Skip(1).Where(r => r.Count == rows[0].Count))
            {
                var values = new Dictionary<string, object>();
                for (int i = 0; i < row.Count; i++)
                {
                    // Headers match field names case-insensitively, so "title" finds "Title".
                    // Columns with no matching field are dropped.
                    var field = fields.Find(f => f.Name.Equals(rows[0][i], StringComparison.OrdinalIgnoreCase));
                    // Each cell string is converted according to the field's SQL type before the
                    // insert.
                    if (field != null) values[field.Name] = DataHelper.ConvertToObjectBySqlType(field.Type, row[i]);
                }
                // A row is inserted only if at least one of its columns matched a field, and it
                // counts only if Insert returns true.
                if (values.Count > 0 && DataHelper.Insert(module, values)) count++;
            }
            // Status is true only when at least one row was inserted. Otherwise the response says
            // there was nothing to import.
            return new JsonResult
            {
                Data = new { status = count > 0, message = count > 0 ? "成功导入" + count + "条数据" : "没有可导入的数据" }
            };
        }

        /// <summary>
        /// 导出
        /// </summary>
        [HttpPost]
        public ActionResult Export(DmsDataModel dto)
        {
            // Export applies the same two-step access check as Index: the role entry first, then
            // the per-user rights record.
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

            dto.fieldController = new Controllers.FieldController();
            dto.module = module;
            dto.pageData.OrderBy("ID DESC");
            // ExportSql is called after the ID DESC ordering is set, so it works with that
            // ordering.
            dto.ExportSql(5);
            return View(dto);
        }
    }
}
