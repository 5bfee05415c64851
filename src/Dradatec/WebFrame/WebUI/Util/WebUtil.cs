/*
 * 页面层的 Util.Config / Session / Parse / Security / Cookie 帮助类。
 * 全局的 Util.Config 与 Util.Security 已是命名空间,同名类不能并存;这些类放在
 * Dradatec.WebFrame.WebUI.Util 中,WebUI 下的代码写 Util.Config.GetInt(...) 时先找到它们。
 */
using System.Configuration;
using System.Linq;
using System.Web;

namespace Dradatec.WebFrame.WebUI.Util
{
    /// <summary>
    /// 配置(appSettings)
    /// </summary>
    public static class Config
    {
        /// <summary>
        /// 取整数配置,未配置或非整数为0
        /// </summary>
        public static int GetInt( string key )
        {
            int value;
            return int.TryParse( ConfigurationManager.AppSettings[key], out value ) ? value : 0;
        }
    }

    /// <summary>
    /// 会话
    /// </summary>
    public static class Session
    {
        /// <summary>
        /// 取整数会话值,不存在为0
        /// </summary>
        public static int GetInteger( string key )
        {
            object value = HttpContext.Current?.Session?[key];
            int result;
            return value != null && int.TryParse( value.ToString(), out result ) ? result : 0;
        }
    }

    /// <summary>
    /// 转换
    /// </summary>
    public static class Parse
    {
        /// <summary>
        /// 逗号分隔的列表转为整数数组,非整数项忽略
        /// </summary>
        public static int[] GetIntArrayByList( string list )
        {
            int n = 0;
            return ( list ?? "" ).Split( ',' ).Where( s => int.TryParse( s.Trim(), out n ) ).Select( s => int.Parse( s.Trim() ) ).ToArray();
        }
    }

    /// <summary>
    /// 加密
    /// </summary>
    public static class Security
    {
        /// <summary>
        /// MD5(32位小写)
        /// </summary>
        public static string GetMd5( string value )
        {
            return global::Util.Security.Md5Helper.Encrypt( value );
        }
    }

    /// <summary>
    /// Cookie
    /// </summary>
    public static class Cookie
    {
        /// <summary>
        /// 取Cookie值,不存在为null
        /// </summary>
        public static string GetString( string name )
        {
            return HttpContext.Current?.Request.Cookies[name]?.Value;
        }
    }

}
