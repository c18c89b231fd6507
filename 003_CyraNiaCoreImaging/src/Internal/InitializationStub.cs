/*
 * Holds an empty static Initialize method and an empty constructor, both marked never to be
 * inlined.
 */
using System.Runtime.CompilerServices;

namespace CyraNia.Core.Imaging.Internal
{
	internal class InitializationStub
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void Initialize()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public InitializationStub()
		{
		}

		private static bool initialized;
	}
}
