using System.ComponentModel;

namespace Dradatec.Information.Services.MultiLanguage
{
    /// <summary>
    ///   Msg 编码值
    /// </summary>
    public enum MsgCode
    {
	    /// <summary>
        /// 登录异常{0}
        /// </summary>
        [Description("登录异常{0}")]
        登录异常B0E = 0,
    }
}
