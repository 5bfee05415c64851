using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace Util.EntityFramework {
    /// <summary>
    /// 架构模型缓存键
    /// </summary>
    public class SchemaModelCacheKey : ModelCacheKey {
        /// <summary>
        /// 初始化架构模型缓存键
        /// </summary>
        public SchemaModelCacheKey( DbContext context ) : base( context ) {
        }

        /// <summary>
        /// 相等
        /// </summary>
        protected override bool Equals( ModelCacheKey other ) {
            // Every key equals any other, so EF Core builds the model once and reuses it for all
            // contexts, whatever their schema or type.
            return true;
        }

        /// <summary>
        /// 取哈希码
        /// </summary>
        public override int GetHashCode() {
            // A constant hash keeps all keys in one bucket, matching Equals always returning true.
            return 0;
        }
    }
}
