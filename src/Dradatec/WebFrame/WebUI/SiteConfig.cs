/*
 * Holds site settings as read-only properties on a SysConfig subclass. Two values, the physical
 * root path and the site's absolute base URL, are tagged IsDbRecord = false, computed lazily from
 * the current HttpContext on first read and cached in private fields for the life of the instance.
 * The other settings carry SysConfigTag with group 内容管理 and a description, have no setters, and
 * return whatever is stored in their protected backing fields: null for strings, 0 for ints and
 * false for the bool until assigned. Several numeric-looking values, such as the mail port,
 * watermark quality and transparency, are kept as strings and need parsing before numeric use.
 */
using Dradatec.Information;
using Dradatec.Information.Common;
using Newtonsoft.Json;

namespace Dradatec.WebFrame.WebUI
{
    /// <summary>
    /// 站点配置
    /// </summary>
    public class SiteConfig : Dradatec.Information.Config.SysConfig
    {
        /// <summary>
        /// 获取或设置根路径
        /// </summary>
        [SysConfigTag(IsDbRecord = false)]
        public string RootPath
        {
            // Computed on first read and cached; an active HttpContext is required at that moment,
            // since HttpContext.Current is dereferenced directly.
            get
            {
                if (_rootPath == null)
                {
                    // MapPath("~/") gives the physical folder of the application root; nothing
                    // resets the field, so the value stays fixed for this instance.
                    _rootPath = System.Web.HttpContext.Current.Server.MapPath("~/");
                }

                return _rootPath;
            }
        }

        /// <summary>
        /// Cache for RootPath; null means not yet computed.
        /// </summary>
        private string _rootPath;

        /// <summary>
        /// 获取或设置站点地址
        /// </summary>
        [SysConfigTag(IsDbRecord = false)]
        public string SiteDoMain
        {
            // Same lazy pattern as RootPath, also needing a current request on first read.
            get
            {
                if (_siteDoMain == null)
                {
                    _siteDoMain = new System.Uri(System.Web.HttpContext.Current.Request.Url, System.Web.VirtualPathUtility.ToAbsolute("~/")).AbsoluteUri;
                }

                return _siteDoMain;
            }
        }

        /// <summary>
        /// Cache for SiteDoMain; null means not yet computed.
        /// </summary>
        private string _siteDoMain;

        #region 站点配置项
        /// <summary>
        /// 公司名称
        /// </summary>
        protected string _CorpName;

        /// <summary>
        /// 获取或设置公司名称
        /// </summary>
        [SysConfigTag(GroupName = "内容管理", Description = "公司名称")]
        public string CorpName
        {
            // Only a getter exists despite the summary; the value is whatever has been stored in
            // the protected _CorpName field, null until assigned.
            get { return (_CorpName); }
        }

        /// <summary>
        /// 站点访问接口密码
        /// </summary>
        protected string _SiteInterfaceKey;

        /// <summary>
        /// 获取或设置站点访问接口密码
        /// </summary>
        [SysConfigTag(GroupName = "内容管理", Description = "站点接口密码")]
        public string SiteInterfaceKey
        {
            // Read-only view of _SiteInterfaceKey; like every string setting here, it is null
            // until the backing field is filled.
            get { return (_SiteInterfaceKey); }
        }

        /// <summary>
        /// 站点地址
        /// </summary>
        protected string _SiteUrl;

        /// <summary>
        /// 获取或设置站点地址
        /// </summary>
        [SysConfigTag(GroupName = "内容管理", Description = "站点地址")]
        public string SiteUrl
        {
            // Returns _SiteUrl as stored, with no trimming or slash handling.
            get { return (_SiteUrl); }
        }

        /// <summary>
        /// 站点标题
        /// </summary>
        protected string _SiteTitle;

        /// <summary>
        /// 获取或设置站点标题
        /// </summary>
        [SysConfigTag(GroupName = "内容管理", Description = "站点标题")]
        public string SiteTitle
        {
            // Returned unchanged from _SiteTitle.
            get { return (_SiteTitle); }
        }

        /// <summary>
        /// 站点关键词
        /// </summary>
        protected string _SiteKeywords;

        /// <summary>
        /// 获取或设置站点关键词
        /// </summary>
        [SysConfigTag(GroupName = "内容管理", Description = "站点关健词")]
        public string SiteKeywords
        {
            // Stored as a single string; any splitting into separate keywords is left to callers.
            get { return (_SiteKeywords); }
        }

        /// <summary>
        /// 站点描述
        /// </summary>
        protected string _SiteDescription;

        /// <summary>
        /// 获取或设置站点描述
        /// </summary>
        [SysConfigTag(GroupName = "内容管理", Description = "站点描述")]
        public string SiteDescription
        {
            // Returned unchanged from _SiteDescription.
            get { return (_SiteDescription); }
        }

        /// <summary>
        /// 站点编码
        /// </summary>
        protected string _SiteEncoding;

        /// <summary>
        /// 获取或设置站点编码
        /// </summary>
        [SysConfigTag(GroupName = "内容管理", Description = "站点编码")]
        public string SiteEncoding
        {
            // Kept as a plain string, not an Encoding object, so callers resolve it themselves.
            get { return (_SiteEncoding); }
        }

        /// <summary>
        /// 站点统计代码
        /// </summary>
        protected string _SiteTotalCode;

        /// <summary>
        /// 获取或设置站点统计代码
        /// </summary>
        [SysConfigTag(GroupName = "内容管理", Description = "站点统计代码")]
        public string SiteTotalCode
        {
            // Raw text from _SiteTotalCode, returned without escaping.
            get { return (_SiteTotalCode); }
        }

        /// <summary>
        /// 站点备案号
        /// </summary>
        protected string _SiteRecordNumber;

        /// <summary>
        /// 获取或设置站点备案号
        /// </summary>
        [SysConfigTag(GroupName = "内容管理", Description = "站点备案号")]
        public string SiteRecordNumber
        {
            // Read-only; null until _SiteRecordNumber is set.
            get { return (_SiteRecordNumber); }
        }

        /// <summary>
        /// 水印地址
        /// </summary>
        protected string _WaterImagePath;

        /// <summary>
        /// 获取或设置水印地址
        /// </summary>
        [SysConfigTag(GroupName = "内容管理", Description = "水印地址")]
        public string WaterImagePath
        {
            // The path string is returned as stored and is not resolved against RootPath.
            get { return (_WaterImagePath); }
        }

        /// <summary>
        /// 水印文字
        /// </summary>
        protected string _WaterText;

        /// <summary>
        /// 获取或设置水印文字
        /// </summary>
        [SysConfigTag(GroupName = "内容管理", Description = "水印文字")]
        public string WaterText
        {
            // Read-only view of _WaterText.
            get { return (_WaterText); }
        }

        /// <summary>
        /// 水印类型
        /// </summary>
        protected string _WaterType;

        /// <summary>
        /// 获取或设置水印类型
        /// </summary>
        [SysConfigTag(GroupName = "内容管理", Description = "水印类型")]
        public string WaterType
        {
            // Held as a string, so no enum or validation constrains the stored value here.
            get { return (_WaterType); }
        }

        /// <summary>
        /// 图片水印位置
        /// </summary>
        protected string _WaterStatus;

        /// <summary>
        /// 获取或设置图片水印位置
        /// </summary>
        [SysConfigTag(GroupName = "内容管理", Description = "图片水印位置")]
        public string WaterStatus
        {
            // The position is a string rather than a number or enum; callers interpret it.
            get { return (_WaterStatus); }
        }

        /// <summary>
        /// 默认水印
        /// </summary>
        protected string _WaterDefault;

        /// <summary>
        /// 获取或设置默认水印
        /// </summary>
        [SysConfigTag(GroupName = "内容管理", Description = "默认水印")]
        public string WaterDefault
        {
            // Returned unchanged from _WaterDefault.
            get { return (_WaterDefault); }
        }

        /// <summary>
        /// 图片水印质量
        /// </summary>
        protected string _WaterQuality;

        /// <summary>
        /// 获取或设置图片水印质量
        /// </summary>
        [SysConfigTag(GroupName = "内容管理", Description = "水印生成质量")]
        public string WaterQuality
        {
            // Quality is stored as a string, so numeric use needs parsing, and an unassigned value
            // is null rather than 0.
            get { return (_WaterQuality); }
        }

        /// <summary>
        /// 图片水印透明度
        /// </summary>
        protected string _WaterTrans;

        /// <summary>
        /// 获取或设置图片水印透明度
        /// </summary>
        [SysConfigTag(GroupName = "内容管理", Description = "水印透明度")]
        public string WaterTrans
        {
            // Transparency is likewise a string and is null when unassigned.
            get { return (_WaterTrans); }
        }

        /// <summary>
        /// 默认缩略图
        /// </summary>
        protected string _ThumbnailDefault;

        /// <summary>
        /// 获取或设置默认缩略图
        /// </summary>
        [SysConfigTag(GroupName = "内容管理", Description = "默认缩略图")]
        public string ThumbnailDefault
        {
            // Returned as stored from _ThumbnailDefault.
            get { return (_ThumbnailDefault); }
        }

        /// <summary>
        /// 缩略图大小
        /// </summary>
        protected string _ThumbnailSize;

        /// <summary>
        /// 获取或设置缩略图大小
        /// </summary>
        [SysConfigTag(GroupName = "内容管理", Description = "缩略图大小")]
        public string ThumbnailSize
        {
            // The size is one string; any split into dimensions is up to the caller.
            get { return (_ThumbnailSize); }
        }

        /// <summary>
        /// 图片上传路径
        /// </summary>
        protected string _UploadImgPath;

        /// <summary>
        /// 获取或设置图片上传路径
        /// </summary>
        [SysConfigTag(GroupName = "内容管理", Description = "图片上传路径")]
        public string UploadImgPath
        {
            // The upload path is returned as stored and is not combined with RootPath here.
            get { return (_UploadImgPath); }
        }

        /// <summary>
        /// 允许上传的图片大小
        /// </summary>
        protected int _UploadImageSize;

        /// <summary>
        /// 获取或设置允许上传的图片大小
        /// </summary>
        [SysConfigTag(GroupName = "内容管理", Description = "允许图片大小")]
        public int UploadImageSize
        {
            // An int, so it reads 0 until _UploadImageSize is assigned; no unit is fixed by this
            // code.
            get { return (_UploadImageSize); }
        }

        /// <summary>
        /// 文件上传路径
        /// </summary>
        protected string _UploadFilePath;

        /// <summary>
        /// 获取或设置文件上传路径
        /// </summary>
        [SysConfigTag(GroupName = "内容管理", Description = "文件上传路径")]
        public string UploadFilePath
        {
            // Returned as stored from _UploadFilePath.
            get { return (_UploadFilePath); }
        }

        /// <summary>
        /// 允许附件类型
        /// </summary>
        protected string _UploadFileType;

        /// <summary>
        /// 获取或设置允许附件类型
        /// </summary>
        [SysConfigTag(GroupName = "内容管理", Description = "允许附件类型")]
        public string UploadFileType
        {
            // The allowed types are kept as one string; no list parsing happens here.
            get { return (_UploadFileType); }
        }

        /// <summary>
        /// 允许上传的附件大小
        /// </summary>
        protected int _UploadFileSize;

        /// <summary>
        /// 获取或设置允许上传的附件大小
        /// </summary>
        [SysConfigTag(GroupName = "内容管理", Description = "允许附件大小")]
        public int UploadFileSize
        {
            // An int backed by _UploadFileSize, 0 when unassigned.
            get { return (_UploadFileSize); }
        }

        /// <summary>
        /// 模板目录
        /// </summary>
        protected string _TempletDir;

        /// <summary>
        /// 获取或设置模板目录
        /// </summary>
        [SysConfigTag(GroupName = "内容管理", Description = "模板目录")]
        public string TempletDir
        {
            // The template directory string is returned as stored.
            get { return (_TempletDir); }
        }

        /// <summary>
        /// 允许编辑的文件类型
        /// </summary>
        protected string _EditFileType;

        /// <summary>
        /// 获取或设置允许编辑的文件类型
        /// </summary>
        [SysConfigTag(GroupName = "内容管理", Description = "可编辑文件类型")]
        public string EditFileType
        {
            // One string covers all editable types and is returned unparsed.
            get { return (_EditFileType); }
        }

        /// <summary>
        /// 邮件发送端口
        /// </summary>
        protected string _EmailsServiceport;

        /// <summary>
        /// 获取或设置邮件发送端口
        /// </summary>
        [SysConfigTag(GroupName = "内容管理", Description = "邮件服务器端口")]
        public string EmailsServiceport
        {
            // The port is kept as a string, so it is null rather than 0 when unassigned and needs
            // parsing before use as a number.
            get { return (_EmailsServiceport); }
        }

        /// <summary>
        /// 邮箱服务器地址
        /// </summary>
        protected string _EmailsServiceaddress;

        /// <summary>
        /// 获取或设置邮箱服务器地址
        /// </summary>
        [SysConfigTag(GroupName = "内容管理", Description = "邮件服务器地址")]
        public string EmailsServiceaddress
        {
            // Returned as stored from _EmailsServiceaddress.
            get { return (_EmailsServiceaddress); }
        }

        /// <summary>
        /// 发件人地址
        /// </summary>
        protected string _EmailsBackaddress;

        /// <summary>
        /// 获取或设置发件人地址
        /// </summary>
        [SysConfigTag(GroupName = "内容管理", Description = "发件人地址")]
        public string EmailsBackaddress
        {
            // Read-only view of _EmailsBackaddress.
            get { return (_EmailsBackaddress); }
        }

        /// <summary>
        /// 发件人昵称
        /// </summary>
        protected string _EmailsNickname;

        /// <summary>
        /// 获取或设置发件人昵称
        /// </summary>
        [SysConfigTag(GroupName = "内容管理", Description = "发件人昵称")]
        public string EmailsNickname
        {
            // Returned unchanged from _EmailsNickname.
            get { return (_EmailsNickname); }
        }

        /// <summary>
        /// 邮箱账号
        /// </summary>
        protected string _EmailsAccount;

        /// <summary>
        /// 获取或设置邮箱账号
        /// </summary>
        [SysConfigTag(GroupName = "内容管理", Description = "邮箱账号")]
        public string EmailsAccount
        {
            // Read-only view of _EmailsAccount.
            get { return (_EmailsAccount); }
        }

        /// <summary>
        /// 邮箱密码
        /// </summary>
        protected string _EmailsPassword;

        /// <summary>
        /// 获取或设置邮箱密码
        /// </summary>
        [SysConfigTag(GroupName = "内容管理", Description = "邮箱密码")]
        public string EmailsPassword
        {
            // Returned as stored in _EmailsPassword; the getter does no decoding.
            get { return (_EmailsPassword); }
        }

        /// <summary>
        /// 启用SSL安全加密连接。
        /// </summary>
        protected bool _EmailsEnablessl;

        /// <summary>
        /// 获取或设置启用SSL安全加密连接。
        /// </summary>
        [SysConfigTag(GroupName = "内容管理", Description = "SSL连接")]
        public bool EmailsEnablessl
        {
            // A bool backed by _EmailsEnablessl, so it reads false until assigned.
            get { return (_EmailsEnablessl); }
        }

        /// <summary>
        /// 运满接口类型
        /// </summary>
        protected int _YmSmsType;

        /// <summary>
        /// 获取或设置 运满接口类型(0为服务(安全调用)，1为URL
        /// </summary>
        [SysConfigTag(GroupName = "内容管理", Description = "Ym类型(0为服务(安全调用)，1为URL)")]
        public int YmSmsType
        {
            // Per the tag's Description, 0 selects the service call and 1 the URL form; since the
            // int field starts at 0, an unassigned value selects the service mode.
            get { return (_YmSmsType); }
        }

        /// <summary>
        /// 获取或设置运满账号
        /// </summary>
        protected string _YmSmsAccount;

        /// <summary>
        /// 获取或设置运满账号
        /// </summary>
        [SysConfigTag(GroupName = "内容管理", Description = "Ym账号")]
        public string YmSmsAccount
        {
            // Read-only view of _YmSmsAccount.
            get { return (_YmSmsAccount); }
        }

        /// <summary>
        /// 运满秘钥
        /// </summary>
        protected string _YmSmsPassword;

        /// <summary>
        /// 获取或设置运满秘钥
        /// </summary>
        [SysConfigTag(GroupName = "内容管理", Description = "Ym密码")]
        public string YmSmsPassword
        {
            // Returned as stored in _YmSmsPassword.
            get { return (_YmSmsPassword); }
        }

        /// <summary>
        /// 地图默认经纬度
        /// </summary>
        protected string _MapLnglat;

        /// <summary>
        /// 获取或设置我的地图坐标
        /// </summary>
        [SysConfigTag(GroupName = "内容管理", Description = "地图默认经纬度")]
        public string MapLnglat
        {
            // The coordinates are kept as one string; splitting them into separate values is left
            // to callers.
            get { return (_MapLnglat); }
        }
        #endregion
    }
}
