/*
 * Carries file-type FieldItem controls; Files starts as an empty list, so adding needs no null
 * check.
 */
using System.Collections.Generic;
using Dradatec.Datasource.Modules;

namespace Dradatec.WebFrame.ManageUI.Controllers
{
    /// <summary>
    /// 表单字段控件:文件类字段的控件列表
    /// </summary>
    public class FieldController
    {
        public List<FieldItem> Files { get; set; } = new List<FieldItem>();
    }
}
