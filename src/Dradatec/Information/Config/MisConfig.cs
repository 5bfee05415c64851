/*
 * Defines the main system's settings object, derived from BaseConfig. Most public properties carry
 * SysConfigTagAttribute, whose Description text labels each setting: system name, logo URL, open
 * or closed state and its cause, login mode, page size, navigation and logging switches, home page
 * URL, SSL use and skin name. Three untagged auto-properties hold data-layer switches. Among the
 * tagged properties only IsUseLoginCaptcha has a setter, and the constructor turns it on. A static
 * pair of fields, a nullable flag and a host name string, backs IsFixHostName and GetFixHostName.
 */
using System;
using System.Runtime.CompilerServices;
using Dradatec.Information.Common;

namespace Dradatec.Information.Config
{
	public class MisConfig : BaseConfig
	{
		/// <summary>
		/// Protected, so subclasses of MisConfig can read and write them; _StyleSkinName below is
		/// private and is not reachable from subclasses.
		/// </summary>
		protected string _AllowUploadFileType;
		protected string _SysName;
		protected string _SysLogoUrl;
		protected string _SysState;
		protected string _SysCloseCause;
		protected string _UserLoginModel;
		protected int _PageSize;
		protected bool _IsShowNavSymbol;
		protected bool _IsSingleNavStyle;
		protected bool _IsUseSiteErrorLog;
		protected bool _IsUseLoginCaptcha;
		protected string _BackstageHomePageUrl;
		protected bool _IsDelayLoadMis_Plugin;
		protected bool _IsUsedSSL;
		private string _StyleSkinName;
		/// <summary>
		/// Nullable, so besides true and false it can hold a third state, null, which the static
		/// constructor sets.
		/// </summary>
		private static bool? _isFixHostName;
		private static string _FixHostName;
		/// <summary>
		/// The only tagged property that sets IsDbRecord, here to false, and the only one with no
		/// Description.
		/// </summary>
		[SysConfigTag(IsDbRecord = false)]
		public string AllowUploadFileType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return default(string);
			}
		}
		[SysConfigTag(Description = "系统名称")]
		public string SysName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return default(string);
			}
		}
		[SysConfigTag(Description = "系统LogoUrl")]
		public string SysLogoUrl
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return default(string);
			}
		}
		/// <summary>
		/// The two values in this description match the KeyFlags.SysClose and KeyFlags.SysOpen
		/// constants.
		/// </summary>
		[SysConfigTag(Description = "系统状态(SysClose,SysOpen)")]
		public string SysState
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return default(string);
			}
		}
		[SysConfigTag(Description = "系统关闭原因")]
		public string SysCloseCause
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return default(string);
			}
		}
		/// <summary>
		/// The description names two login modes, Single and Multi.
		/// </summary>
		[SysConfigTag(Description = "用户登录方式(Single,Multi)")]
		public string UserLoginModel
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return default(string);
			}
		}
		[SysConfigTag(Description = "默认分页数目")]
		public int PageSize
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return default(int);
			}
		}
		/// <summary>
		/// Like the other boolean settings, the description accepts either 0 or false and 1 or true
		/// as the written form.
		/// </summary>
		[SysConfigTag(Description = "是否导航显示助记符(0或false,1或true)")]
		public bool IsShowNavSymbol
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
		}
		[SysConfigTag(Description = "是否侧栏单模块导航样式(0或false,1或true)")]
		public bool IsSingleNavStyle
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
		}
		[SysConfigTag(Description = "是否启用站点异常日志文件(0或false,1或true)")]
		public bool IsUseSiteErrorLog
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
		}
		/// <summary>
		/// Unlike its tagged neighbours this property has a setter, which writes _IsUseLoginCaptcha
		/// directly with no check.
		/// </summary>
		[SysConfigTag(Description = "是否登录启用验证码(0或false,1或true)")]
		public bool IsUseLoginCaptcha
		{
			get
			{
				return _IsUseLoginCaptcha;
			}
			set
			{
				_IsUseLoginCaptcha = value;
			}
		}
		/// <summary>
		/// Per its description, an empty value selects the default page.
		/// </summary>
		[SysConfigTag(Description = "后台首页路径(为空则为默认页)")]
		public string BackstageHomePageUrl
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return default(string);
			}
		}
		[SysConfigTag(Description = "是否延时加载插件(0或false,1或true)")]
		public bool IsDelayLoadMis_Plugin
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
		}
		/// <summary>
		/// This description separates the two accepted forms with | rather than a comma.
		/// </summary>
		[SysConfigTag(Description = "是否用了SSL，将启用登录和授权更改权限(0或false|1或true)")]
		public bool IsUsedSSL
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
		}
		/// <summary>
		/// Tagged like the others but paired with a private backing field.
		/// </summary>
		[SysConfigTag(Description = "样式皮肤文件名")]
		public string StyleSkinName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return default(string);
			}
		}
		/// <summary>数据层:是否自动调整表结构</summary>
		public bool AutoAdjustTable { get; set; }
		/// <summary>数据层:是否跟踪输出执行的SQL</summary>
		public bool IsTrace { get; set; }
		/// <summary>数据层:是否使用SQL参数</summary>
		public bool UsingSqlParam { get; set; }
		/// <summary>
		/// Login captcha is on by default for every new instance; the other fields declared here
		/// keep their CLR defaults of null, 0 or false.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public MisConfig()
		{
			_IsUseLoginCaptcha = true;
		}
		/// <summary>
		/// Static, so the value is shared by all MisConfig instances rather than read from one
		/// settings object.
		/// </summary>
		public static bool IsFixHostName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetFixHostName()
		{
			return default(string);
		}
		/// <summary>
		/// Starts the host-name pair cleared: the flag null and the name string.Empty rather than
		/// null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		static MisConfig()
		{
			_isFixHostName = null;
			_FixHostName = string.Empty;
		}
	}
}
