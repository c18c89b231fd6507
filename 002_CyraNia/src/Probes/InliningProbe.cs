namespace Probes
{
	internal class InliningProbe
	{
		/// <summary>
		/// NoInlining keeps each call to this empty method a real call, so the JIT cannot drop it.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void Touch()
		{
		}
	}
}
