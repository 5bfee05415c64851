using System.Collections.Generic;
using Dradatec.Information.Entitys;

namespace Dradatec.Information.Services.Dtos.MisUserOnlineService
{
    /// <summary>
    /// FindPageListOutput implement
    /// </summary>
    public class FindPageListOutput
    {
        /// <summary>
        /// 列数
        /// </summary>
        public int RecordCount { get; set; }

        /// <summary>
        /// 用户在线列表
        /// </summary>
        public List<MisUserOnlineEntity> MisUserOnlineList { get; set; }

        /// <summary>
        /// 人员列表
        /// </summary>
        public List<MisUserEntity> MisUserList { get; set; }
    }
}
