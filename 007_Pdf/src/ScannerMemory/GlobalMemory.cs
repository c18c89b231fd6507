/*
 * Static memory-handle helpers in which Alloc and Lock return IntPtr.Zero and Free, Unlock and
 * ReleaseHandle return without acting.
 */
using System;
using System.Runtime.CompilerServices;
using Twain.EventBlocks;

namespace ScannerMemory
{
	internal sealed class GlobalMemory
	{
		private static EventBlock eventBlock;

		/// <summary>
		/// NoInlining keeps each helper its own call rather than folding its body into callers.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IntPtr Alloc(int size)
		{
			return IntPtr.Zero;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Free(IntPtr handle)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IntPtr Lock(IntPtr handle)
		{
			return IntPtr.Zero;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Unlock(IntPtr handle)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ReleaseHandle(EventBlock block)
		{
		}
	}
}
