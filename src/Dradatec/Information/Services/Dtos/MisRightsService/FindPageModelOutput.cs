using System.Collections.Generic;
using Dradatec.Information.Common;
using Dradatec.Information.Entitys;

namespace Dradatec.Information.Services.Dtos.MisRightsService
{
    /// <summary>
    /// FindPageModelOutput implement
    /// </summary>
    public class FindPageModelOutput
    {
        /// <summary>
        /// 功能权限列表
        /// </summary>
        public List<MisRightsEntity> MisRightsList { get; set; }

        /// <summary>
        /// 菜单权限列表
        /// </summary>
        public List<MisRightsPageEntity> MisRightsPageList { get; set; }
    }
}
