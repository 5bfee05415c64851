using Dradatec.Information.Common;
using Dradatec.Information.Entitys;

namespace Dradatec.Information.Services.Dtos.MisUserService
{
    /// <summary>
    /// FindPageListInput implement
    /// </summary>
    public class FindPageListInput:BasePagingInput
    {
        /// <summary>
        /// 用户编号
        /// </summary>
        public int? UserID { get; set; }

        /// <summary>
        /// 用户类型
        /// </summary>
        public MisUserType? UserType { get; set; }
    }
}
