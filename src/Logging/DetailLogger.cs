using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Runtime.CompilerServices;

namespace Logging
{
    /// <summary>
    /// EF Core日志记录器
    /// </summary>
    internal class DetailLogger : ILogger
    {
        /// <summary>
        /// Category name this logger instance was created for. It is readonly, so one logger always
        /// reports under the category it was constructed with; a different category needs a new
        /// logger.
        /// </summary>
        private readonly string category;
        /// <summary>
        /// Per-logger detail flag, fixed at construction. Changing the detail setting later does
        /// not reach loggers that already exist; only loggers constructed afterwards can see a
        /// different value.
        /// </summary>
        private readonly bool isLoggerDetail;

        /// <summary>
        /// 初始化EF Core日志记录器
        /// </summary>
        /// <param name="category">类别</param>
        /// <param name="isLoggerDetail">是否记录日志信息</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
public DetailLogger( string category, bool isLoggerDetail ) { }



        /// <summary>
        /// 判断是否启用指定的日志级别
        /// </summary>
        /// <param name="logLevel"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
public bool IsEnabled( LogLevel logLevel ) => true;
        /// <summary>
        /// 记录日志
        /// </summary>
        /// <typeparam name="TState">日志内容类型</typeparam>
        /// <param name="logLevel">日志级别</param>
        /// <param name="eventId">事件Id</param>
        /// <param name="state">日志内容</param>
        /// <param name="exception">异常</param>
        /// <param name="formatter">格式化程序</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
public void Log<TState>( LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter ) {
        }

        /// <summary>
        /// 开启日志范围
        /// </summary>
        /// <typeparam name="TState">日志范围类型</typeparam>
        /// <param name="state">日志范围</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
public IDisposable BeginScope<TState>( TState state ) => default(System.IDisposable);
    }

}
