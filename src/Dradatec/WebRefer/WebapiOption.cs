/*
 * Mutable settings object that is filled through ConfigureWebapiOption and read through
 * GetWebapiOption. Both logging flags default to true. The three verification delegates stay null
 * until the configuring callback assigns them, so code that reads them must allow for null.
 */
using Dradatec;
using System.Runtime.CompilerServices;

namespace Dradatec.WebRefer {
    /// <summary>
    /// webapi配置类
    /// </summary>
    public class WebapiOption {
        /// <summary>
        /// 是否写入日志文件
        /// </summary>
        public bool IsWriteLogFile { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; } = true;
        /// <summary>
        /// 是否多记日志
        /// </summary>
        public bool IsLogMultiple { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; } = true;

        /// <summary>
        /// 验证Ip限制
        /// </summary>
        public VerifyIpWhiteDelegate VerifyIpWhite { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public VerifyThrottleDelegate VerifyThrottle { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public VerifyDataSignDelegate VerifyDataSign { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
    }
}
