/*
 * Derives from Entity Framework Core's DbContext and adds two settable auto-properties, a boolean
 * and a string, that other code can read or assign. The constructor calls the parameterless base
 * DbContext constructor, and the OnConfiguring override adds no options to the builder.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using System.Runtime.CompilerServices;
using Util.Database;

namespace Util.EntityFramework
{
    /// <summary>
    /// 数据库上下文基类
    /// </summary>
    public class BaseDbContext : DbContext
    {
        /// <summary>
        /// Readonly, so it can only be assigned during construction and cannot be replaced
        /// afterwards.
        /// </summary>
        private readonly DbConfig dbConfig;
        /// <summary>
        /// 是否记录日志细节
        /// </summary>
        public bool IsLoggerDetail { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }
        /// <summary>
        /// 架构键，用于存储架构缓存中的知键，就是命令SQL缓存独立化
        /// </summary>
        public string SchemaKey { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }

        /// <summary>
        /// 初始化数据库上下文
        /// </summary>
        /// <param name="dbConfig">数据库配置</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
public BaseDbContext( DbConfig dbConfig ) : base() { }


        /// <summary>
        /// 配置数据库选项
        /// </summary>
        /// <param name="optionsBuilder">配置生成器</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
protected override void OnConfiguring( DbContextOptionsBuilder optionsBuilder ) { }
    }
}
