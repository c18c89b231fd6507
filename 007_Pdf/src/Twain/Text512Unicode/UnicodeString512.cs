/*
 * Wraps a string marshalled inline as 512 UTF-16 characters, because the layout declares
 * CharSet.Unicode.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Twain.Text512Unicode;

[StructLayout(LayoutKind.Sequential, Pack = 2, CharSet = CharSet.Unicode)]
internal sealed class UnicodeString512
{
	/// <summary>
	/// Under CharSet.Unicode each of the 512 slots takes two bytes, giving a 1024-byte field. At
	/// most 511 characters survive, plus the terminator.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
	public string Value;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override string ToString()
	{
		return Value;
	}

	/// <summary>
	/// Converting a null UnicodeString512 throws NullReferenceException, because Value is read from
	/// the instance.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static implicit operator string(UnicodeString512 text)
	{
		return text.Value;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static implicit operator UnicodeString512(string text)
	{
		return new UnicodeString512
		{
			Value = text
		};
	}
}
