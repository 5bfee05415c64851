using System.Collections.Generic;
using Util.Common.ConfigCenter;
using Dradatec.Application.Entitys;

namespace Dradatec.Information.WebUI.Admin.ViewModels {
    /// <summary>
    /// Р»пПоМїСщАэТі МЦНжТ│ ФЄНј
    /// </summary>
    public class MisProjectExampleViewModel:BaseViewModel{
        /// <summary>
        /// Р»пПоМї
        /// </summary>
        public Dradatec.Application.Entitys.MisProjectExampleEntity CurrentInfo { get; set; }
        /// <summary>
        /// Р»пПоМї СРұн
        /// </summary>
        public List<Dradatec.Application.Entitys.MisProjectExampleEntity> MisProjectExampleList { get; set; }
        /// <summary>
        /// ЧвФтПоД┐ РЕПўЛщ_ID ЧЦөд ДкЦГ ЦРМд
        /// </summary>
        public Dictionary<long,int> MisTenantExampleDict { get; set; }
        /// <summary>
        /// ЧвФтПоД┐ РЕПўЛщ СРұн
        /// </summary>
        public List<Dradatec.Information.Entitys.MisTenantEntity> MisTenantList { get; set; }
        /// <summary>
        /// ПоД┐АаРН ИұҢҰЦө Е®ПоД┐;0:±ѕ·юОсПоД┐,1:РӯТйПоД┐,2:КэҫЭҝвА©
        /// </summary>
        public int ProjectType { get; set; }
        /// <summary>
        /// ҪЎҝµОсБРұн
        /// </summary>
        public List<ServiceInfo> HealthyServiceList { get; set; }
        /// <summary>
        /// ҪЎҝµБҙҪУµШЦ·
        /// </summary>
        public IDictionary<string,string> CheckHealthDict { get; set; }
        /// <summary>
        /// С°ЦРөДЕдЦГПоГыіЖ
        /// </summary>
        public string CfgViewName { get; set; }
        /// <summary>
        /// СЎЦРөД КэҫЭСұн ОДұҫРҰСХ
        /// </summary>
        public Dradatec.Information.Entitys.MisDictionaryEntity MisDictionary { get; set; }
        /// <summary>
        /// КЗ·сҝЄЖф Е®Мм Фӯ¶ҜМ¬№ЬАн
        /// </summary>
        public bool HasConfigCenter { get; set; } = true;
    }
}
