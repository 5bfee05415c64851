using System.Collections.Generic;
using Dradatec.Application.Entitys;

namespace Dradatec.Information.WebUI.Admin.ViewModels {
    /// <summary>
    /// Мм ФДөдИЁПЮ МЦНжТ│ ФЄНј
    /// </summary>
    public class MisRightsViewModel:BaseViewModel{
        /// <summary>
        /// ЦчІЛДЬ
        /// </summary>
        public Dradatec.Application.Entitys.MisMenuEntity CurrentMenu { get; set; }
        /// <summary>
        /// ФДөдИЁПЮ ЧТЙЩАу
        /// </summary>
        public List<Dradatec.Application.Entitys.MisRightsEntity> MisRightsList { get; set; }
        /// <summary>
        /// ФДөдИЁПЮ Нј¶пЖ¬·Ц¶О °у¶Ё°і ИЁПЮН¬ЧйКэҫЭ
        /// </summary>
        public List<Dradatec.Application.Entitys.MisRightsPageEntity> MisRightsPageList { get; set; }
    }
}
