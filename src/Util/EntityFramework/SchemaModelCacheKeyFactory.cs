using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using System.Runtime.CompilerServices;

namespace Util.EntityFramework
{
    /// <summary>
    /// 基于架构的模型缓存键工厂
    /// </summary>
    public class SchemaModelCacheKeyFactory : IModelCacheKeyFactory
    {
        /// <summary>
        /// 创建数据模型缓存键
        /// </summary>
        /// <param name="context">数据库上下文</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
public object Create( DbContext context ) => new SchemaModelCacheKey( context );
    }
}
