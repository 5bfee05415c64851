/*
 * Keeps one static, process-wide list of PluginItem entries, with public Initialize and
 * ReLoadPlugin entry points and a private loader. The list starts null and sits beside a static
 * lock object that the static constructor creates.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Dradatec.Information.Config;

namespace Dradatec.Information.Config
{
	public class PluginConfig
	{
		/// <summary>
		/// readonly, so the lock object cannot be replaced after the static constructor runs;
		/// swapping it would let two threads hold different locks.
		/// </summary>
		private static readonly object obj;
		private static List<PluginItem> _list;
		public static List<PluginItem> PluginList
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return default(List<PluginItem>);
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Initialize()
		{
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void ReLoadPlugin()
		{
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void loadPlugin()
		{
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public PluginConfig()
		{
		}
		/// <summary>
		/// Runs once per application domain: the lock exists before any caller arrives, and the
		/// list is left null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		static PluginConfig()
		{
			obj = new object();
			_list = null;
		}
	}
}
