/*
 * Wraps a string that is marshalled inline as a fixed 1026-character buffer, with implicit
 * conversions to and from string.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Twain.Text1024;

[StructLayout(LayoutKind.Sequential, Pack = 2)]
internal sealed class String1024
{
	/// <summary>
	/// ByValTStr truncates to SizeConst minus one characters plus a terminator, so at most 1025
	/// characters are kept. With no CharSet given, the Ansi default applies.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1026)]
	public string Value;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override string ToString()
	{
		return Value;
	}

	/// <summary>
	/// Reads Value from the instance, so a null String1024 throws NullReferenceException.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static implicit operator string(String1024 text)
	{
		return text.Value;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static implicit operator String1024(string text)
	{
		return new String1024
		{
			Value = text
		};
	}
}
