namespace Dradatec.Information.Common
{
    /// <summary>用户类型 </summary>
    public enum MisUserType
    {
        /// <summary>系统用户</summary>
        系统 = 0,
        /// <summary>使用会员</summary>
        会员 = 1,
    }
}
