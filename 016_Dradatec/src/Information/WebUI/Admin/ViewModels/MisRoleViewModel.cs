using System.Collections.Generic;
using Dradatec.Application.Entitys;

namespace Dradatec.Information.WebUI.Admin.ViewModels {
    /// <summary>
    /// Мм ҪЗЙ« МЦНжТ│ ФЄНј
    /// </summary>
    public class MisRoleViewModel:BaseViewModel{
        /// <summary>
        /// ұнГыіЖ
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Мм ҪЗЙ«
        /// </summary>
        public Dradatec.Application.Entitys.MisRoleEntity CurrentInfo { get; set; }
        /// <summary>
        /// ҪЗЙ«Нј¶п
        /// </summary>
        public List<Dradatec.Application.Entitys.MisRoleEntity> MisRoleList { get; set; }
        /// <summary>
        /// ДЈ¶рНј¶п
        /// </summary>
        public List<Dradatec.Application.Entitys.MisMenuEntity> MisMenuList { get; set; }
        /// <summary>
        /// ФДөдИЁПЮ Нј¶п
        /// </summary>
        public List<Dradatec.Application.Entitys.MisRightsEntity> MisRightsList { get; set; }
        /// <summary>
        /// »л·ҪИЁПЮНј¶п
        /// </summary>
        public List<Dradatec.Application.Entitys.MisRightsEntity> UserRightsList { get; set; }
        /// <summary>
        /// ҪЗЙ«ИЁПЮЦө ID Јә ОГұН | ID ЅшРРЙХВј
        /// </summary>
        public HashSet<long> RoleRightsSet { get; set; }
        /// <summary>
        /// ҪЗЙ«ёйХ№КэҫЭ
        /// </summary>
        public List<Dradatec.Application.Entitys.MisRoleExtendEntity> MisRoleExtendList { get; set; }
        /// <summary>
        /// СЎЦРөД КэҫЭСұн ОДұҫРҰСХ
        /// </summary>
        public Dradatec.Information.Entitys.MisDictionaryEntity MisDictionary { get; set; }
        /// <summary>
        /// ҪЗЙ« ID
        /// </summary>
        public int ID { get; set; }
        /// <summary>
        /// ЙБіэҪЗЙ«Нј¶пЦРөД IDStringMisRightsList
        /// </summary>
        public string IDRightsList { get; set; }
    }
}
