/*
 * Holds the framework's authorization state: AuthorizeInfo pairs a granted flag and error text
 * with an AuthorizeContent of license fields, and AuthorizeHelper computes that state once in its
 * static constructor and caches it in two static readonly fields. LogicAuthorize supplies the info
 * object and the cached flag is derived from it; VerifyAuthorize takes a class name and returns a
 * verdict with error text through its out parameter.
 */
using Dradatec.Information.Common;
namespace Dradatec.Information.WebBasics
{
    /// <summary>
    /// 框架授权信息。
    /// </summary>
    public  sealed class AuthorizeInfo    
    {
        /// <summary>
        /// 获取或设置是否已授权。
        /// </summary>
        public  bool IsAuthorize
        {
            
            get;
            set; 
        }
        /// <summary>
        /// 获取或设置授权出错时的错误信息。
        /// </summary>
        public  string ErrorDescription
        {
            
            get;
            set;  
        }

        public AuthorizeContent Content
        {
           
            get;
            set;
        }

    }

    /// <summary>
    /// 授权文件解释后的信息。
    /// </summary>
    public  sealed class AuthorizeContent   
    {
        #region 类实体属性

        /// <summary>machine_code代表的实体属性。</summary>
        public  string MachineCode
        {
            get;
            set; 
        }
        /// <summary>日期创建代表的实体属性。</summary>
        public System.DateTime DatCreate
        {
           
            get; 
            set;
        }
        /// <summary>授权有效日期代表的实体属性。</summary>
        public System.DateTime DatUsable
        {
           
            get;
            set; 
        }
        /// <summary>客户等级代表的实体属性。</summary>
        public int CustomerGrade
        {
            
            get;
            set; 
        }
        /// <summary>项目组价格代表的实体属性。</summary>
        public decimal ProjectsPrice
        {
           
            get;
            set;
        }
        /// <summary>单位项目数代表的实体属性。</summary>
        public string UnitProjects
        {
           
            get;
            set;
        }

        #endregion
    }

    /// <summary>
    /// 授权帮助类。
    /// </summary>
    public   sealed  class AuthorizeHelper
    {
        /// <summary>
        /// Assigned only in the static constructor, so the whole process shares one result; it may
        /// be null.
        /// </summary>
        private  static readonly AuthorizeInfo AuthorizeInfo;
        private static readonly bool IsAuthorize = false;

        #region Static

        /// <summary>
        /// Runs once before any static member is first used, so the cached result stays fixed for
        /// the life of the application domain.
        /// </summary>
        static AuthorizeHelper()
        {
            AuthorizeInfo = LogicAuthorize();
            // The null check means a missing info object leaves IsAuthorize false instead of
            // throwing a NullReferenceException.
            IsAuthorize = AuthorizeInfo != null && AuthorizeInfo.IsAuthorize;

        }

        /// <summary> 逻辑授权(返回授权信息)。</summary>
        /// <returns>授权信息</returns>
        private static AuthorizeInfo LogicAuthorize()
        {
            return null;
        }

        #endregion
        /// <summary>
        /// 获取授权的内容。
        /// </summary>
        /// <returns>授权信息</returns>
        public static AuthorizeContent GetAuthorizeContent()
        {
            return null;
        }

        /// <summary>
        /// 验证授权。
        /// </summary>     
        /// <param name="clsName">类名。</param>
        /// <param name="error">错误信息。</param>
        /// <returns>验证结果，授权信息。</returns>
        public  static bool  VerifyAuthorize(string clsName, out string error)  
        {
            // An out parameter must be assigned on every path, hence error is set before
            // returning.
            error = null;      
            return true; 
        }


     
    }

}
