/*
 * Carries the filters, the selected task and the group-name choices for a task list or edit page,
 * on top of the shared base view model typed to the task entity. Nullable Status and Type let a
 * filter stay unset. The two read-only properties rebuild the task-type names and values from the
 * enum on every read.
 */
using System.Collections.Generic;
using Dradatec.Application;
using Dradatec.Information.Entitys;

namespace Dradatec.Information.WebUI.Admin.ViewModels {
    /// <summary>
    /// Мм јЖ»Оөчіц МЦНжТ│ ФЄНј
    /// </summary>
    public class MisTaskViewModel:Dradatec.Application.BaseViewModel<Dradatec.Information.Entitys.MisTaskEntity>{
        /// <summary>
        /// МхДҝЧй
        /// </summary>
        public string GroupName { get; set; }
        /// <summary>
        /// МхДҝГыіЖ
        /// </summary>
        public string TaskName { get; set; }
        /// <summary>
        /// МхДҝЧйДҝВј
        /// </summary>
        public List<string> GroupNameList { get; set; }
        /// <summary>
        /// ЧҙМ¬;0:НЈЦ№,1:ФЛРР,2:іцҙн
        /// </summary>
        public MisTaskStatus? Status { get; set; }
        /// <summary>
        /// Мм јЖ»Оөчіц
        /// </summary>
        public Dradatec.Information.Entitys.MisTaskEntity CurrentInfo { get; set; }
        /// <summary>
        /// 查询条件:类型、执行内容、表达式、名称(包含)、备注;为空时不限
        /// </summary>
        public MisTaskType? Type { get; set; }
        public string Value { get; set; }
        public string Express { get; set; }
        public string Name { get; set; }
        public string Remark { get; set; }
        /// <summary>
        /// 任务类型的名称与取值
        /// </summary>
        public string[] TaskTypeNames { get { return System.Enum.GetNames( typeof( MisTaskType ) ); } }
        /// <summary>
        /// Enum.GetNames and Enum.GetValues list members in the same value order, so
        /// TaskTypeNames[i] is the name of TaskTypes.GetValue(i), which lets a view pair them by
        /// index.
        /// </summary>
        public System.Array TaskTypes { get { return System.Enum.GetValues( typeof( MisTaskType ) ); } }
    }
}
