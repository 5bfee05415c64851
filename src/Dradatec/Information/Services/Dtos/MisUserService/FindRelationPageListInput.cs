using Dradatec.Information.Common;
using Dradatec.Information.Entitys;

namespace Dradatec.Information.Services.Dtos.MisUserService
{
    /// <summary>
    /// FindRelationPageListInput implement
    /// </summary>
    public class FindRelationPageListInput:BasePagingInput
    {
        /// <summary>
        /// 用户姓名
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// 用户类型
        /// </summary>
        public MisUserType? UserType { get; set; }
    }
}
