namespace Dradatec.Information.Common
{
    public partial class LogHelper
    {
        /// <summary>
        /// 数据库日志写入方法
        /// </summary>
        /// <param name="logType">日志类型</param>
        /// <param name="logInfo">日志信息</param>
        /// <param name="url">执行的操作连接地址</param>
        /// <param name="operName">操作人名称</param>
        public delegate void DbLogWrite( string logType, string logInfo, string url, string operName );
    }
}
