/*
 * Stores a boolean as a 16-bit unsigned value in a 2-byte-packed struct and converts implicitly to
 * and from bool.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Twain.Primitives;

[StructLayout(LayoutKind.Sequential, Pack = 2)]
internal struct TwainBool
{
	public ushort Value;

	/// <summary>
	/// Any nonzero Value counts as true. So 2 converts to true, even though converting true back
	/// writes only 1.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	private bool IsSet()
	{
		return Value != 0;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static implicit operator bool(TwainBool flag)
	{
		return flag.IsSet();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static implicit operator TwainBool(bool flag)
	{
		return new TwainBool
		{
			Value = (ushort)(flag ? 1u : 0u)
		};
	}
}
