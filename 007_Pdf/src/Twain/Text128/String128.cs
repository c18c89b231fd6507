/*
 * Wraps a string that is marshalled inline in a fixed 130-character field, and converts implicitly
 * both ways.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Twain.Text128;

[StructLayout(LayoutKind.Sequential, Pack = 2)]
internal sealed class String128
{
	/// <summary>
	/// Longer strings are cut so that the null terminator fits: at most 129 characters reach native
	/// memory.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 130)]
	public string Value;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override string ToString()
	{
		return Value;
	}

	/// <summary>
	/// Dereferences the argument, so converting a null String128 throws NullReferenceException.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static implicit operator string(String128 text)
	{
		return text.Value;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static implicit operator String128(string text)
	{
		return new String128
		{
			Value = text
		};
	}
}
