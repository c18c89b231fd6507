/*
 * Wraps a string marshalled inline in a 34-character field, with implicit conversions to and from
 * string.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Twain.Text32;

[StructLayout(LayoutKind.Sequential, Pack = 2)]
internal sealed class String32
{
	/// <summary>
	/// ByValTStr keeps at most 33 characters plus the null terminator. Anything longer is cut
	/// during marshalling.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 34)]
	public string Value;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override string ToString()
	{
		return Value;
	}

	/// <summary>
	/// Reads the field from the argument, so a null String32 throws NullReferenceException.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static implicit operator string(String32 text)
	{
		return text.Value;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static implicit operator String32(string text)
	{
		return new String32
		{
			Value = text
		};
	}
}
