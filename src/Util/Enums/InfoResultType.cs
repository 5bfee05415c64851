/*
 * Result kinds of an operation: error, already existing, or not existing.
 */
namespace Util.Enums
{
    /// <summary>
    /// 操作结果类型
    /// </summary>
    public enum InfoResultType
    {
        Error,
        Existing,
        NotExist,
    }
}
