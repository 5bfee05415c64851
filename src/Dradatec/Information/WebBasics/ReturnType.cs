using System.Security.Cryptography;
using System.Runtime.CompilerServices;

namespace Dradatec.Information.WebBasics
{
  /// <summary>
  /// 返回类型
  /// </summary>
  public enum ReturnType
  {
    /// <summary>
    /// 页面视图
    /// </summary>
    View = 1,
    /// <summary>
    /// Json
    /// </summary>
    Json = 2,
    /// <summary>
    /// 字符串内容
    /// </summary>
    Content = 3,
    /// <summary>
    /// Ajax请求
    /// </summary>
    Ajax = 4,
  }
}
