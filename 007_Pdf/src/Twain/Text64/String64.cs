/*
 * Wraps a string marshalled inline in a fixed 66-character field, with implicit conversions to and
 * from string.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Twain.Text64;

[StructLayout(LayoutKind.Sequential, Pack = 2)]
internal sealed class String64
{
	/// <summary>
	/// Strings longer than 65 characters are truncated so the terminator still fits in the 66
	/// slots.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 66)]
	public string Value;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override string ToString()
	{
		return Value;
	}

	/// <summary>
	/// A null String64 throws NullReferenceException here, because the field is read from it.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static implicit operator string(String64 text)
	{
		return text.Value;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static implicit operator String64(string text)
	{
		return new String64
		{
			Value = text
		};
	}
}
