/*
 * Holds shared static state for a web portal: database read and write configurations, system
 * settings tagged with descriptions, a database log writer, a table of SQL scripts and user
 * sign-in helpers. Each class sets up its static fields in a static constructor, which the runtime
 * runs once, before any static member of that class is first used. The settings properties carry
 * SysConfigTag attributes, and GetPropertyList works from a settings instance. Users are
 * identified either by an identity name or by a UserCertificate holding a user ID and a guid code.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Linq.Expressions;
using System.Threading;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.Security;
using System.Web.Compilation;
using System.Web.Configuration;
using System.Web.Hosting;
using System.Runtime.CompilerServices;
using Dradatec.Information.Common;
using Dradatec.Information.Modules;

namespace Dradatec.Information.Config {
	/// <summary>
	/// Read and write database configurations are kept apart, each with its own cache field, so one
	/// key can be used for reads and another for writes.
	/// </summary>
	public sealed class DbConfiger {
		/// <summary>
		/// Initialization is tracked by both a count and a flag; both start at zero or false.
		/// </summary>
		private static int _initCount;
		private static bool _isInitialized;
		/// <summary>
		/// Private lock object, so no outside code can take the same lock.
		/// </summary>
		private static object _syncRoot;
		/// <summary>
		/// All four configuration fields start null.
		/// </summary>
		private static Util.Database.DbConfig _readConfig;
		private static Util.Database.DbConfig _writeConfig;
		private static Util.Database.DbConfig _readConfigCache;
		private static Util.Database.DbConfig _writeConfigCache;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Util.Database.DbConfig GetReadConfig() {  return default(Util.Database.DbConfig);}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Util.Database.DbConfig GetWriteConfig() {  return default(Util.Database.DbConfig);}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Initialize(string keyRead, string keyWrite = null) { }
		static DbConfiger() {
			_initCount = 0;
			_isInitialized = false;
			_syncRoot = new object();
			_readConfig = null;
			_writeConfig = null;
			_readConfigCache = null;
			_writeConfigCache = null;
		}
	}
}
namespace Dradatec.Information.Config {
	public class SysConfig {
		/// <summary>
		/// As a const, this value is copied into every calling assembly at compile time, so
		/// changing it means rebuilding those callers.
		/// </summary>
		public const string MainName = "主系统";
		public string _AllowUploadFileType;
		protected string _SysName;
		protected string _SysLogoUrl;
		protected string _SysState;
		protected string _SysCloseCause;
		protected string _UserLoginModel;
		protected int _PageSize;
		protected bool _IsShowNavSymbol;
		protected bool _IsSingleNavStyle;
		protected bool _IsUseSiteErrorLog;

		/// <summary>
		/// IsDbRecord=false marks a setting that is not kept as a database record; Version, Veryear
		/// and AllowUploadFileType are marked this way.
		/// </summary>
		[Dradatec.Information.Common.SysConfigTag(IsDbRecord=false)]
		public string Version { [MethodImpl(MethodImplOptions.NoInlining)]get {  return default(string);}}

		[Dradatec.Information.Common.SysConfigTag(IsDbRecord=false)]
		public string Veryear { [MethodImpl(MethodImplOptions.NoInlining)]get {  return default(string);}}

		[Dradatec.Information.Common.SysConfigTag(IsDbRecord=false)]
		public string AllowUploadFileType { [MethodImpl(MethodImplOptions.NoInlining)]get {  return default(string);}}

		[Dradatec.Information.Common.SysConfigTag(Description="系统名称")]
		public string SysName { [MethodImpl(MethodImplOptions.NoInlining)]get {  return default(string);}}

		[Dradatec.Information.Common.SysConfigTag(Description="系统LogoUrl")]
		public string SysLogoUrl { [MethodImpl(MethodImplOptions.NoInlining)]get {  return default(string);}}

		/// <summary>
		/// The description lists the accepted values, here SysClose or SysOpen.
		/// </summary>
		[Dradatec.Information.Common.SysConfigTag(Description="系统状态(SysClose,SysOpen)")]
		public string SysState { [MethodImpl(MethodImplOptions.NoInlining)]get {  return default(string);}}

		[Dradatec.Information.Common.SysConfigTag(Description="系统关闭原因")]
		public string SysCloseCause { [MethodImpl(MethodImplOptions.NoInlining)]get {  return default(string);}}

		[Dradatec.Information.Common.SysConfigTag(Description="用户登录方式(Single,Multi)")]
		public string UserLoginModel { [MethodImpl(MethodImplOptions.NoInlining)]get {  return default(string);}}

		[Dradatec.Information.Common.SysConfigTag(Description="默认分页数目")]
		public int PageSize { [MethodImpl(MethodImplOptions.NoInlining)]get {  return default(int);}}

		/// <summary>
		/// For the bool settings, the description accepts either 0/1 or false/true.
		/// </summary>
		[Dradatec.Information.Common.SysConfigTag(Description="是否导航显示助记符(0或false,1或true)")]
		public bool IsShowNavSymbol { [MethodImpl(MethodImplOptions.NoInlining)]get {  return true;}}

		[Dradatec.Information.Common.SysConfigTag(Description="是否侧栏单模块导航样式(0或false,1或true)")]
		public bool IsSingleNavStyle { [MethodImpl(MethodImplOptions.NoInlining)]get {  return true;}}

		[Dradatec.Information.Common.SysConfigTag(Description="是否启用站点异常日志文件(0或false,1或true)")]
		public bool IsUseSiteErrorLog { [MethodImpl(MethodImplOptions.NoInlining)]get {  return true;}}

		private static Lazy<bool> _isConfigConnectionStrings;

		/// <summary>
		/// Takes the settings instance to work from, so the list can reflect any SysConfig object
		/// rather than a single shared one.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static List<Dradatec.Information.Common.ConfigPropertyInfo> GetPropertyList(Dradatec.Information.Config.SysConfig config) {  return default(List<Dradatec.Information.Common.ConfigPropertyInfo>);}
		public static bool IsConfigConnectionStrings { [MethodImpl(MethodImplOptions.NoInlining)]get {  return true;}}
		[MethodImpl(MethodImplOptions.NoInlining)]
		static SysConfig() {
			// With isThreadSafe set to true, the factory runs at most once, on the first read of
			// Value, and every thread then gets the cached result.
			_isConfigConnectionStrings = new Lazy<bool>(delegate() {
				return true;
			}
		
			, true);
		}
	}
}
namespace Dradatec.Information.Common {
	public partial class LogHelper {
		private static readonly object _syncRoot;
		/// <summary>
		/// Starts null; UseDbLogWriter takes a DbLogWrite delegate, and WriteDbLogInfo returns a
		/// delegate of the same type.
		/// </summary>
		private static LogHelper.DbLogWrite _dbLogWriter;
		public static LogHelper.DbLogWrite WriteDbLogInfo { [MethodImpl(MethodImplOptions.NoInlining)]get { return _dbLogWriter; } }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void UseDbLogWriter(LogHelper.DbLogWrite writeLogInfo) { lock (_syncRoot) { _dbLogWriter = writeLogInfo; } }
		static LogHelper() {
			_syncRoot=new object();
			_dbLogWriter=null;
		}
	}
	/// <summary>
	/// A named value of any type T, keyed by a string.
	/// </summary>
	public class KeyValueInfo<T> {
		private string _key;
		private T _value;
		public KeyValueInfo(string key, T value) { _key = key; _value = value; }
		public string Key { [MethodImpl(MethodImplOptions.NoInlining)]get { return _key; } [MethodImpl(MethodImplOptions.NoInlining)]set { _key = value; } }
		public T Value { [MethodImpl(MethodImplOptions.NoInlining)]get { return _value; } [MethodImpl(MethodImplOptions.NoInlining)]set { _value = value; } }
	}
	/// <summary>
	/// One cached page entry: its key, a time stamp and the HTML text.
	/// </summary>
	public class PageCacheInfo {
		private string _key;
		private DateTime _currentTime;
		private string _html;
		public string Key { [MethodImpl(MethodImplOptions.NoInlining)]get {  return default(string);} [MethodImpl(MethodImplOptions.NoInlining)]set { } }
		public DateTime CurrentTime { [MethodImpl(MethodImplOptions.NoInlining)]get {  return default(DateTime);} [MethodImpl(MethodImplOptions.NoInlining)]set { } }
		public string Html { [MethodImpl(MethodImplOptions.NoInlining)]get {  return default(string);} [MethodImpl(MethodImplOptions.NoInlining)]set { } }
	}
	public static class SqlHelper {
		private static readonly object _syncRoot;
		/// <summary>
		/// Starts null, so the script table holds nothing until it is assigned; GetScript looks
		/// scripts up by a string key.
		/// </summary>
		private static Dictionary<string, string> _scripts;
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void LoadScripts() { }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetScript(string key) {  return default(string);}
		static SqlHelper() {
			_syncRoot=new object();
			_scripts=null;
		}
	}
	public partial class UserCertificate {
		/// <summary>
		/// Hides the backing fields from debugger variable windows, so only the properties are
		/// shown.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _userID;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _guidCode;
		public int UserID { [MethodImpl(MethodImplOptions.NoInlining)]get { return _userID; } [MethodImpl(MethodImplOptions.NoInlining)]set { _userID = value; } }
		public string GuidCode { [MethodImpl(MethodImplOptions.NoInlining)]get { return _guidCode; } [MethodImpl(MethodImplOptions.NoInlining)]set { _guidCode = value; } }
	}
	public class UserManager {
		/// <summary>
		/// The session timeout in whole seconds, taken from the Forms Authentication settings when
		/// the class is first used.
		/// </summary>
		public static readonly int TimeOutSeconds;

		/// <summary>
		/// Created with thread-safe Lazy, so the factory runs once, on first use of Value.
		/// </summary>
		private static Lazy<List<string>> _superManagerNames;

		/// <summary>
		/// 身份名:5位用户ID + 32位Guid + 3位随机数
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetIdentityName(int userID, string guidCode) {
			return userID.ToString().PadLeft(5, '0') + guidCode + new Random().Next(100, 1000);
		}
		/// <summary>
		/// Returns the same pair, a user ID and a guid code, that GetIdentityName takes as its
		/// inputs.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Dradatec.Information.Common.UserCertificate GetUserCertificate(string identityName) {
			if (identityName == null || identityName.Length != 40) { return null; }
			return new UserCertificate() { UserID = Convert.ToInt32(identityName.Substring(0, 5)), GuidCode = identityName.Substring(5, 32) };
		}
		/// <summary>
		/// 超时时间内有访问的在线记录数
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int GetOnlineCount() {
			return new MisUserOnline().GetCount("DatLastTime >= @Time", new Util.Database.DbParamCollection { { "Time", System.Data.DbType.DateTime, DateTime.Now.AddSeconds(-TimeOutSeconds) } });
		}
		/// <summary>
		/// 登录:清除该用户超时的在线记录,新建在线记录并写认证票据(名为身份名)
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool Login(Dradatec.Information.Modules.MisUser usr, out string error) {
			if (!usr.IsEnabled) { error = "用户账号不允许登录系统"; return false; }
			DateTime now = DateTime.Now;
			string guidCode = Guid.NewGuid().ToString("N");
			new MisUserOnline().DeleteTimeOutUser(usr.ID, now.AddSeconds(-TimeOutSeconds));
			var online = new MisUserOnline() { UserGuid = guidCode, UserID = usr.ID, LoginIp = usr.LoginIp, DatLogin = now, DatLastTime = now };
			online.Insert();
			FormsAuthentication.SetAuthCookie(GetIdentityName(usr.ID, guidCode), false);
			usr.GuidCode = guidCode;
			error = null;
			return true;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool Offline(Dradatec.Information.Modules.MisUserOnline online, string guidCode) {  return true;}
		/// <summary>
		/// 退出:删除在线记录,清除认证票据
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void LogOff(string identityName) {
			UserCertificate cert = GetUserCertificate(identityName);
			if (cert != null) { new MisUserOnline().DeleteByUserGuid(cert.GuidCode); }
			FormsAuthentication.SignOut();
		}
		/// <summary>
		/// 系统账号登录:以该账号的用户登录
		/// </summary>
		public System.Threading.Tasks.Task LoginAsync(string account, Dradatec.Information.Entitys.MisUserEntity model) {
			var user = new Dradatec.Information.Modules.MisUser().Find(new { UserName = model.UserName });
			string error;
			if (user != null) { user.LoginIp = model.LoginIp; Login(user, out error); }
			return System.Threading.Tasks.Task.FromResult(0);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsSuperManager(string userName) {  return true;}
		[MethodImpl(MethodImplOptions.NoInlining)]
		static UserManager() {
			// TotalSeconds is a double and the cast drops any fraction; a 30-minute timeout gives
			// 1800.
			// Mono reads the forms settings only in Initialize.
			FormsAuthentication.Initialize();
			TimeOutSeconds = (int)FormsAuthentication.Timeout.TotalSeconds;
			_superManagerNames = new Lazy<List<string>>(delegate() {
				return null;
			}
		
			, true);
		}
	}
	/// <summary>
	/// With no explicit values, System is 0 and Member is 1, so reordering these members changes
	/// any stored numbers.
	/// </summary>
	public enum UserType {
		System,
		Member,
	}
}
