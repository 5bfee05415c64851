using Dradatec.Information.Entitys;

namespace Dradatec.Information.Services.Dtos.HomeMainService {
    /// <summary>
    /// FindMainmenuInput
    /// </summary>
    public class FindMainmenuInput {
        #region 属性

        /// <summary>
        /// 项目ID
        /// </summary>
        public int ProjectID { get; set; }

        /// <summary>
        /// 用户ID
        /// </summary>
        public int UserID { get; set; }

        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName { get; set; }

        #endregion
    }
}
