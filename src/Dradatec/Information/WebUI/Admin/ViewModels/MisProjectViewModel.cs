using Dradatec.Information.Entitys;

namespace Dradatec.Information.WebUI.Admin.ViewModels {
    /// <summary>
    /// Мм ПоД┐ МЦНжТ│ ФЄНј
    /// </summary>
    public class MisProjectViewModel:BaseViewModel{
        /// <summary>
        /// РВјУ ROW ID ЧЦөд
        /// </summary>
        public int NewID { get; set; }
        /// <summary>
        /// Мм ПоД┐ГыіЖ
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Мм ПоД┐
        /// </summary>
        public Dradatec.Information.Entitys.MisProjectEntity CurrentInfo { get; set; }
        /// <summary>
        /// СЎЦРөД КэҫЭСұн ОДұҫРҰСХ
        /// </summary>
        public Dradatec.Information.Entitys.MisDictionaryEntity MisDictionary { get; set; }
    }
}
