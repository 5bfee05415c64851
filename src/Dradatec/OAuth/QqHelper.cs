/*
 * Reads one comma-separated application setting in the static constructor and splits it into an
 * app ID and an app key. Both are stored in static read-only fields before the type is first used.
 * The static methods take IDs, tokens, codes and URLs as parameters instead of reading those
 * fields.
 */
namespace Dradatec.OAuth
{
	using System;
	using System.Collections.Generic;
	using System.Configuration;
	
	
	public class QqHelper
	{
		
		public static readonly string AppID;
		
		public static readonly string AppKey;
		
		/// <summary>
		/// The static constructor never assigns this field, so it keeps its initial value of true.
		/// </summary>
		public static readonly bool IsDebug = true;
		
		static QqHelper()
		{
			string setting = ConfigurationManager.AppSettings["APPSETTING_KEY_PLACEHOLDER"];
			if (!string.IsNullOrWhiteSpace(setting))
			{
				// A value such as "123,abc" splits into "123" and "abc", which become AppID and
				// AppKey; a missing or blank setting skips this step.
				string[] parts = setting.Split(new char[] { ',' });
				// Any other part count leaves both fields unset, for example "a,b,c" with three
				// parts or a value with no comma, which gives one part.
				if (parts.Length == 2)
				{
					AppID = parts[0];
					AppKey = parts[1];
				}
			}
			// After these two lines both fields are non-null, so callers get an empty string when
			// the setting is absent or malformed.
			AppID = AppID ?? string.Empty;
			AppKey = AppKey ?? string.Empty;
		}
		
		public static Dictionary<string, object> GetAccessToken(string app_id, string app_key, string return_uri, string code, string state)
		{
			return default(Dictionary<string, object>);
		}
		
		public static Dictionary<string, object> GetOpenID(string access_token)
		{
			return default(Dictionary<string, object>);
		}
		
		public static Dictionary<string, object> GetUserInfo(string app_id, string access_token, string open_id)
		{
			return default(Dictionary<string, object>);
		}
		
		public static Dictionary<string, object> GetInfo(string app_id, string access_token, string open_id)
		{
			return default(Dictionary<string, object>);
		}

		public static string GetLoginUrl(string state, string callback_url)
		{
			return default(string);
		}

		public static string VerifyCallback(string cookieName, string callback_url)
		{
			return default(string);
		}
	}
}
