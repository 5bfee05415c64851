/*
 * Describes one plugin as a plain data object: name, version, description, install flag, SQL file
 * name, an online time held as a string, and an assembly name, class name and method name with one
 * arguments string. Every backing field is hidden from debugger variable windows, so a debugger
 * shows only the public properties. PluginConfig keeps these objects in its static list.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace Dradatec.Information.Config
{
	public class PluginItem
	{
		/// <summary>
		/// DebuggerBrowsableState.Never hides this field from debugger displays; the matching
		/// public property stays visible, so values are not shown twice.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _Name;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _Version;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _Description;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _IsInstalled;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _SqlFileName;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _OnlineTime;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _AssemblyName;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _ClassName;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _MethodName;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _Arguments;
		public string Name
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return default(string);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}
		public string Version
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return default(string);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}
		public string Description
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return default(string);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}
		/// <summary>
		/// The only non-string member of the class.
		/// </summary>
		public bool IsInstalled
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}
		public string SqlFileName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return default(string);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}
		/// <summary>
		/// Held as a string, so no date format or parsing is enforced by this class.
		/// </summary>
		public string OnlineTime
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return default(string);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}
		/// <summary>
		/// AssemblyName, ClassName and MethodName name a type and a method as plain strings, which
		/// the compiler cannot check.
		/// </summary>
		public string AssemblyName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return default(string);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}
		public string ClassName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return default(string);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}
		public string MethodName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return default(string);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}
		/// <summary>
		/// One string rather than a typed list, so any splitting into separate arguments happens
		/// outside this class.
		/// </summary>
		public string Arguments
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return default(string);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public PluginItem()
		{
		}
	}
}
