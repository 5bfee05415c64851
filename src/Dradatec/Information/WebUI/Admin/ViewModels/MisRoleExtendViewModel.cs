using System.Collections.Generic;
using MisRoleExtendEntity = Dradatec.Information.Modules.MisRoleExtend;

namespace Dradatec.Information.WebUI.Admin.ViewModels {
    /// <summary>
    /// Мм ҪЗЙ«ё©ИЁ МЦНжТ│ ФЄНј
    /// </summary>
    public class MisRoleExtendViewModel{
        /// <summary>
        /// ҪЗЙ« ID
        /// </summary>
        public int RoleID { get; set; }
        /// <summary>
        /// ҪЗЙ«ёйХ№КэҫЭ
        /// </summary>
        public List<MisRoleExtendEntity> MisRoleExtendList { get; set; }
    }
}
