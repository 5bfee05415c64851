using System.Web;

namespace Dradatec.Datasource.Config
{
    /// <summary>
    /// 动态系统配置
    /// </summary>
    public class DmsConfig
    {
        /// <summary>
        /// 锁定对象
        /// </summary>
        private static readonly object key = new object();
    }
}
