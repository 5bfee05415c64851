using Dradatec.Information.Common;
using Dradatec.Information.Entitys;

namespace Dradatec.Information.Services.Dtos.MisUserOnlineService
{
    /// <summary>
    /// FindPageListInput implement
    /// </summary>
    public class FindPageListInput:BasePagingInput
    {
        /// <summary>
        /// 会员名
        /// </summary>
        public string UserName { get; set; }
    }
}
