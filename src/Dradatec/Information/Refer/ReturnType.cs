/*
 * Gives each reply kind a fixed integer code starting at one.
 */
namespace Dradatec.Information.Refer {
    /// <summary>
    /// 返回数据类型，1，View视图，2，Json数据，3，Content内容
    /// </summary>
    public enum ReturnType {
        /// <summary>
        /// Default value 0 matches no member.
        /// </summary>
        View = 1,
        Json = 2,
        Content = 3
    }
}
