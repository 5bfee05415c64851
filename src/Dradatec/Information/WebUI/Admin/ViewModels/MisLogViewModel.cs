using Dradatec.Application;
using Dradatec.Information.Entitys;

namespace Dradatec.Information.WebUI.Admin.ViewModels
{
    /// <summary>
    /// 系统日志
    /// </summary>
    public class MisLogViewModel : BaseViewModel<MisLogEntity>
    {
        #region 属性

        /// <summary>
        /// 开始时间
        /// </summary>
        public string DatBegin { get; set; }

        /// <summary>
        /// 结束时间
        /// </summary>
        public string DatEnd { get; set; }

        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// 日志类型
        /// </summary>
        public string LogType { get; set; }

        #endregion
    }
}
