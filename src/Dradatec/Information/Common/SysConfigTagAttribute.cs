/*
 * Defines an attribute that may be placed only on properties, carrying settings metadata: a
 * description, group name, dialog size, and read-only and database-record flags. MisConfig tags
 * its settings properties with it, setting Description or IsDbRecord by named arguments.
 * GetAttribute is the static entry point for reading the tag from a reflected property.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Dradatec.Information.Common
{
	/// <summary>
	/// AllowMultiple and Inherited keep their defaults, so a property carries at most one instance
	/// and overriding properties inherit it.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class SysConfigTagAttribute : Attribute
	{
		private bool _IsDbRecord;
		private bool _IsReadonly;
		private string _Description;
		private string _GroupName;
		private string _ConfigDialogSize;
		/// <summary>
		/// MisConfig.AllowUploadFileType is the only shown property that sets this, and it sets it
		/// to false.
		/// </summary>
		public bool IsDbRecord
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
		public bool IsReadonly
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
		public string GroupName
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
		public string ConfigDialogSize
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
		/// Takes a PropertyInfo, so callers pass a property found by reflection; the result is a
		/// reference type, so callers should allow for null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static SysConfigTagAttribute GetAttribute(PropertyInfo pInfo)
		{
			return default(SysConfigTagAttribute);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SysConfigTagAttribute()
		{
		}
	}
}
