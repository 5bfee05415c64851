namespace Dradatec.Distributed.Common
{
    /// <summary>
    /// 用户类型
    /// </summary>
    public enum MisUserType
    {
        /// <summary>
        /// 系统
        /// </summary>
        系统 = 0,

        /// <summary>
        /// 会员
        /// </summary>
        会员 = 1
    }
}
