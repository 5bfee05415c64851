/*
 * Holds string constants used as shared keys and status flags. SysClose and SysOpen are the two
 * values named in the description of MisConfig.SysState.
 */
using System.Runtime.CompilerServices;

namespace Dradatec.Information.Common
{
	public sealed class KeyFlags
	{
		public const string SysClose = "SysClose";
		public const string SysOpen = "SysOpen";
		public const string GuidCodeKey = "UtilGuidCode";
		public const string ProjectIDName = "ProjectID";
		public const string UserVisitInfo = "UserVisitInfo";
		/// <summary>
		/// Same prefix that begins every table name constant in TableNames.
		/// </summary>
		public const string MisPrefix = "mis_";
		[MethodImpl(MethodImplOptions.NoInlining)]
		public KeyFlags()
		{
		}
	}
}
