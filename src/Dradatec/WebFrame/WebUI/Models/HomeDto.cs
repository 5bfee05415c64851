using Dradatec.Information.Refer;
using Dradatec.Information.Modules;
using System.Web;

namespace Dradatec.WebFrame.WebUI.Models
{
    /// <summary>
    /// 首页数据
    /// </summary>
    public class HomeDto : BaseHomeDto
    {
        // 用户数量
        public int UserCount { get; set; }

        // 项目数量
        public int ProjectCount { get; set; }

        // 缓存数量
        public int CacheCount { get; set; }

        // 系统信息
        public SysInformation SysInfo { get; set; }
    }
}
