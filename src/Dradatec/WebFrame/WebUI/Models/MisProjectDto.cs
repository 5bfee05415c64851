/*
 * Adds a new project ID, a project name and one project's details to the fields inherited from
 * BaseDto.
 */
using Dradatec.Information.Refer;
using Dradatec.Information.Modules;
using System.Web;

namespace Dradatec.WebFrame.WebUI.Models
{
    public class MisProjectDto : BaseDto
    {
        // 新的项目ID
        public int NewID { get; set; }

        // 项目名称
        public string Name { get; set; }

        // 项目详情
        public MisProject CurrentInfo { get; set; }
    }
}
