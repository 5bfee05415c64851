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
    }
}
