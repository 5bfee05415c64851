using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace Util.EntityFramework {
    /// <summary>
    /// 架构模型缓存键
    /// </summary>
    public class SchemaModelCacheKey : ModelCacheKey {
        /// <summary>
        /// 架构键
        /// </summary>
        private readonly string schemaKey;

        /// <summary>
        /// 初始化架构模型缓存键
        /// </summary>
        public SchemaModelCacheKey( DbContext context ) : base( context ) {
            schemaKey = ( context as BaseDbContext )?.SchemaKey;
        }

        /// <summary>
        /// 相等
        /// </summary>
        protected override bool Equals( ModelCacheKey other ) {
            // Keys are equal only for the same context type and the same schema key, so each
            // schema gets a model of its own.
            return base.Equals( other ) && ( other as SchemaModelCacheKey )?.schemaKey == schemaKey;
        }

        /// <summary>
        /// 取哈希码
        /// </summary>
        public override int GetHashCode() {
            return base.GetHashCode() * 397 ^ ( schemaKey?.GetHashCode() ?? 0 );
        }
    }
}
