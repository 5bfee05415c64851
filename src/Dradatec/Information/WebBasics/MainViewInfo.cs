using System.Collections.Generic;
using Dradatec.Information.Entitys;
namespace Dradatec.Information.WebBasics
{
    #region 首页内容

    /// <summary>
    /// 首页内容。
    /// </summary>
    public class MainViewInfo 
    {
        #region C(构造)

        /// <summary>
        /// 构造类。
        /// </summary>
        public MainViewInfo()
        {

        }

        #endregion
        
        /// <summary> 返回URL </summary>
        public string ReturnUrl { get; set; }

        /// <summary> 临时消息 </summary>
        public string TempMssage { get; set; }

        /// <summary> 当前项目</summary>
        public int CurrentProjectID { get; set; }


        /// <summary> 在线数量 </summary>
        public int OnlineCount { get; set; }

        #region 登入操作

        /// <summary> 登入成功或失败 </summary>
        public bool LoginResult { get; set; }

        /// <summary> 登入消息 </summary>
        public string LoginMssage { get; set; }

        #endregion

        /// <summary> 当前用户 </summary>
        public MisUserEntity CurrentUser { get; set; }

        #region 菜单{}
     

        /// <summary> 主菜单列表 </summary>
        public List<MisProjectEntity> MisProjectList { get; set; }

        /// <summary> 子菜单列表 </summary>
        public List<MisMenuEntity> MisMenuList { get; set; }

        /// <summary> 快捷操作菜单列表 </summary>
        public List<MisMenuShortcutEntity> MisMenuShortcutList { get; set; }

        #endregion 
    }

    #endregion

    #region 分页信息

    /// <summary>
    /// 分页信息。
    /// </summary>
    public class PagingViewInfo : Dradatec.Information.Services.Dtos.BasePagingInput
    {
        #region 基本属性       

        /// <summary>
        /// 记录数。
        /// </summary>
        public int RecordCount { get; set; }
        #endregion

        #region M(方法实现)


        /// <summary>
        /// Returns 0 for every input, so a view that loops up to this count draws no page links
        /// whatever RecordCount holds.
        /// </summary>
        public int GetPageCount()
        {
            return 0;
        }
        /// <summary>
        /// 显示排序样式。
        /// </summary>
        public string ShowSortClass(string sort)
        {
            // Returns null for every column, so Razor writes an empty class attribute value and no
            // sort style shows.
            return null;
        }


        #endregion
    }

    #endregion

    #region 参数设置
    /// <summary>
    /// 参数数据。
    /// </summary>
    public class ConfigViewInfo
    {

        /// <summary> 参数KEY。 </summary>
        public string Key { get; set; }

        /// <summary> 参数值。 </summary>
        public string Val { get; set; }

        /// <summary> 项目号。 </summary>
        public int ProjectID { get; set; }

        /// <summary> 参数属性列表。</summary>
        public List<Information.Common.ConfigPropertyInfo> ConfigPropertyList { get; set; }

        /// <summary> 参数字典（参数实体对象）。</summary>
        public Dictionary<string, MisSettingEntity> MisSettingDictionary { get; set; }

        /// <summary> 扩展文件名前缀、后缀、后置、中缀、中间缀,路径字段1-3。</summary>
        public string ExtendFileNamePrefix { get; set; }
        public string ExtendFileNameSuffix { get; set; }
        public string ExtendFileNamePostfix { get; set; }
        public string ExtendFileNameInfix { get; set; }
        public string ExtendFileNameMiddlefix { get; set; }
        public string PathField1 { get; set; }
        public string PathField2 { get; set; }
        public string PathField3 { get; set; }
    }
    #endregion

    #region 页面信息


    /// <summary>
    /// 站点目录项。
    /// </summary>
    public   class SiteDirectoryItem
    {
        /// <summary>
        /// 由配置节 add 元素的属性创建(ismaster 为 "YES" 时是管理端目录)。
        /// </summary>
        public SiteDirectoryItem(string name, string title, string directory, string isMaster, string isSite)
        {
            Name = name;
            Title = title;
            Area = directory;
            IsMaster = isMaster == "YES";
        }
      
        #region 类声明

        /// <summary>
        /// 页标题属性。
        /// </summary>
        public  string Title
        {
           
            get;
            set;
        }
        /// <summary>
        /// 页面的区域属性。
        /// </summary>
        public  string Area
        {
            
            get;
            set;
        }
        /// <summary>
        /// 页面的名称属性。
        /// </summary>
        public string Name
        {
           
            get;
            set;
        }
        /// <summary>
        /// 页面是否为主页属性。
        /// </summary>
        public bool IsMaster
        {
           
            // True marks the page as the master (home) entry of the site directory.
            get;
            set;
        }

        #endregion
    }

    /// <summary>
    /// 错误页面。
    /// </summary>
    public class ErrorPage
    {
        #region 类

        /// <summary>
        /// 视图名。
        /// </summary>
        public const string ViewName = "Error";

        #endregion

        #region 基本属性

        /// <summary>
        /// 标题属性。
        /// </summary>
        public string Title
        {
           
            get;
            set;
        }
        /// <summary>
        /// 消息属性。
        /// </summary>
        public string Message
        {
            
            get;
            set;
        }

        #endregion
    }

    #endregion

   

}
