/*
 * Wraps a string marshalled inline as a 256-character buffer, with implicit conversions to and
 * from string.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Twain.Text255;

[StructLayout(LayoutKind.Sequential, Pack = 2)]
internal sealed class String255
{
	/// <summary>
	/// A SizeConst of 256 leaves room for 255 characters and the terminator. Longer input is
	/// truncated when marshalled.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
	public string Value;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override string ToString()
	{
		return Value;
	}

	/// <summary>
	/// Reads Value directly, so a null String255 argument throws NullReferenceException.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static implicit operator string(String255 text)
	{
		return text.Value;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static implicit operator String255(string text)
	{
		return new String255
		{
			Value = text
		};
	}
}
