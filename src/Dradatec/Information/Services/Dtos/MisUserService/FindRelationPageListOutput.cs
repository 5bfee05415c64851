using System.Collections.Generic;
using Dradatec.Information.Entitys;

namespace Dradatec.Information.Services.Dtos.MisUserService
{
    /// <summary>
    /// FindRelationPageListOutput implement
    /// </summary>
    public class FindRelationPageListOutput
    {
        /// <summary>
        /// 列数
        /// </summary>
        public int RecordCount { get; set; }

        /// <summary>
        /// 人员列表
        /// </summary>
        public List<MisUserEntity> MisUserList { get; set; }

        /// <summary>
        /// 员工角色字典
        /// </summary>
        public Dictionary<int, List<MisUserRoleEntity>> UserRoleDictionary { get; set; }

        /// <summary>
        /// 软件项目列表
        /// </summary>
        public List<MisProjectEntity> MisProjectList { get; set; }
    }
}
