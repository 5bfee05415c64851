using System.Collections.Generic;
using MisRoleEntity = Dradatec.Information.Modules.MisRole;
using MisMenuEntity = Dradatec.Information.Modules.MisMenu;
using MisRightsEntity = Dradatec.Information.Modules.MisRights;
using MisRoleExtendEntity = Dradatec.Information.Modules.MisRoleExtend;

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
        public MisRoleEntity CurrentInfo { get; set; }
        /// <summary>
        /// ҪЗЙ«Нј¶п
        /// </summary>
        public List<MisRoleEntity> MisRoleList { get; set; }
        /// <summary>
        /// ДЈ¶рНј¶п
        /// </summary>
        public List<MisMenuEntity> MisMenuList { get; set; }
        /// <summary>
        /// ФДөдИЁПЮ Нј¶п
        /// </summary>
        public List<MisRightsEntity> MisRightsList { get; set; }
        /// <summary>
        /// »л·ҪИЁПЮНј¶п
        /// </summary>
        public List<MisRightsEntity> UserRightsList { get; set; }
        /// <summary>
        /// ҪЗЙ«ИЁПЮЦө ID Јә ОГұН | ID ЅшРРЙХВј
        /// </summary>
        public HashSet<long> RoleRightsSet { get; set; }
        /// <summary>
        /// ҪЗЙ«ёйХ№КэҫЭ
        /// </summary>
        public List<MisRoleExtendEntity> MisRoleExtendList { get; set; }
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
        /// <summary>
        /// 授予的功能ID
        /// </summary>
        public List<long> RightsID { get; set; } = new List<long>();
        /// <summary>
        /// 数据权限的租户ID、项目ID、环境ID
        /// </summary>
        public List<int> TenantID { get; set; } = new List<int>();
        public List<int> ProjectID { get; set; } = new List<int>();
        public List<long> ExampleID { get; set; } = new List<long>();
    }
}
