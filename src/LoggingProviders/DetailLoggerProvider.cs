using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using System.Runtime.CompilerServices;

namespace LoggingProviders
{
    /// <summary>
    /// EF Core日志记录器提供程序
    /// </summary>
    internal class DetailLoggerProvider : ILoggerProvider
    {
        /// <summary>
        /// Not readonly, unlike the logger's copy, so it can change after construction. Loggers
        /// created before and after such a change may therefore hold different detail flags.
        /// </summary>
        private bool isLoggerDetail;

        /// <summary>
        /// 初始化EF Core日志记录器提供程序
        /// </summary>
        /// <param name="isLoggerDetail">是否记录日志信息</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
public DetailLoggerProvider( bool isLoggerDetail ) { }

        /// <summary>
        /// 创建记录器
        /// </summary>
        /// <param name="categoryName">类别名称</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
public ILogger CreateLogger( string categoryName ) => default(Microsoft.Extensions.Logging.ILogger);
        /// <summary>
        /// 释放资源
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
public void Dispose() { }
    }
}
