/*
 * Initialize has an empty body; NoInlining keeps it a separate method that is never inlined.
 */
using System.Runtime.CompilerServices;

namespace SymeRo
{
	internal class ModuleInitializer
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void Initialize()
		{
		}
	}
}
