using System.Web.Mvc;

namespace Dradatec.Information.Init
{
    /// <summary>
    /// 站点的控制器工厂:按路由给出的命名空间查找控制器
    /// </summary>
    public class MvcControllerFactory : DefaultControllerFactory
    {
    }
}
