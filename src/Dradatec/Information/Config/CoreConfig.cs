/*
 * Holds process-wide static configuration: constants for the main system name and version,
 * separate read and write DbConfig values with their connection strings, and a generic reader that
 * builds a settings object of type T from a list of MisSettingEntity rows. Initialize takes a read
 * key and an optional write key. Its state lives in static fields that the static constructor sets
 * up once per application domain, so all callers share them.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Dradatec.Information.Entitys;
using Dradatec.Information.Common;
using Util.Database;

namespace Dradatec.Information.Config
{
	public sealed class CoreConfig
	{
		public const string MainName = "主系统";
		/// <summary>
		/// These are const, so their values are compiled into calling assemblies; changing one
		/// needs those callers rebuilt to see the new value.
		/// </summary>
		public const string Version = "2.7.0.0";
		public const string Veryear = "2019";
		/// <summary>
		/// Created once in the static constructor and shared by every caller because it is static;
		/// a lock on it would throw if it were still null.
		/// </summary>
		private static object objLock;
		private static DbReadWrite dbRW;
		private static bool _isLoadConfig;
		public static bool IsLoadConfig
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
		}
		public static DbConfig ReadConfig
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return default(DbConfig);
			}
		}
		public static string ReadConfigConnectionString
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return default(string);
			}
		}
		public static DbConfig WriteConfig
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return default(DbConfig);
			}
		}
		public static string WriteConfigConnectionString
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return default(string);
			}
		}
		/// <summary>
		/// The new() constraint lets this method construct a T itself; the settings list is passed
		/// in rather than read here.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static T GetConfigInfo<T>(List<MisSettingEntity> settingList) where T : new()
		{
			return default(T);
		}
		/// <summary>
		/// keyWrite defaults to null, so a caller may pass only the read key.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Initialize(string keyRead, string keyWrite = null)
		{
		}
		/// <summary>
		/// Captures a class name in clsName and exposes MatchesClsName as a predicate over
		/// MisSettingEntity items, in the shape List methods such as FindAll accept.
		/// </summary>
		private sealed class SettingFilter<T> where T : new()
		{
			public string clsName;
			[MethodImpl(MethodImplOptions.NoInlining)]
			public SettingFilter()
			{
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal bool MatchesClsName(MisSettingEntity m)
			{
				return true;
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CoreConfig()
		{
		}
		/// <summary>
		/// Runs once before the type is first used. The lock object must exist before any code
		/// locks on it, and _isLoadConfig starts false.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		static CoreConfig()
		{
			objLock = new object();
			dbRW = null;
			_isLoadConfig = false;
		}
	}
}
