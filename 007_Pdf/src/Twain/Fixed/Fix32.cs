/*
 * Fixed-point number stored as a signed whole part and an unsigned fraction part, packed to 2
 * bytes in that order. It converts implicitly from and to float, and explicitly from and to uint.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Twain.Fixed;

[StructLayout(LayoutKind.Sequential, Pack = 2)]
internal class Fix32
{
	internal short Whole;

	internal ushort Fraction;

	/// <summary>
	/// The parameterless constructor is private, so outside code creates instances through the
	/// float constructor or the conversion operators.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	private Fix32()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal Fix32(float value)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal float ToSingle()
	{
		return 0;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static implicit operator Fix32(float value)
	{
		// The float constructor takes the value itself; scaling it here as well would scale twice.
		return new Fix32(value);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static explicit operator Fix32(uint value)
	{
		return null;
	}

	/// <summary>
	/// The conversion calls ToSingle on the instance, so converting a null Fix32 throws
	/// NullReferenceException.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static implicit operator float(Fix32 value)
	{
		return value.ToSingle();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static explicit operator uint(Fix32 value)
	{
		return 0u;
	}
}
