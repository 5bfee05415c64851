/*
 * Exposes one generic list accessor whose constraints limit callers to reference types with a
 * public parameterless constructor, so only classes that can be instantiated may be requested.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Util.Database;

namespace Dradatec.Information.Common
{
	public class MappingHelper
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static List<T> GetList<T>() where T : class, new()
		{
			return default(List<T>);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public MappingHelper()
		{
		}
	}
}
