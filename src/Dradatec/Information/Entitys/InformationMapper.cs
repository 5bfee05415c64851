/*
 * Points both the read and the write configuration of every single-table mapper derived from it at
 * the shared Information connection.
 */
using Util.Database;
using Util.Mapping;

namespace Dradatec.Information.Entitys
{
    /// <summary>
    /// 信息库(mis_*)的单表映射:读写都在 Information 连接上
    /// </summary>
    public abstract class InformationMapper<T> : BaseMapper<T> where T : BaseMapper<T>, new()
    {
        protected override DbConfig DbReadConfig { get { return InformationDbConfig.Config; } }

        protected override DbConfig DbWriteConfig { get { return InformationDbConfig.Config; } }
    }
}
