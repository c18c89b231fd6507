/*
 * Interop struct of major and minor version numbers, language and country codes, and an inline
 * 34-character info string, packed to 2 bytes.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using CyraNia.Shared.ImgScan.Twain;

namespace Twain.Versioning;

[StructLayout(LayoutKind.Sequential, Pack = 2)]
internal struct VersionInfo
{
	public short MajorVersion;

	public short MinorVersion;

	/// <summary>
	/// UnmanagedType.U2 makes each enum take exactly two bytes in the native layout, whatever its
	/// underlying type.
	/// </summary>
	[MarshalAs(UnmanagedType.U2)]
	public LANGUAGE Language;

	[MarshalAs(UnmanagedType.U2)]
	public COUNTRY Country;

	/// <summary>
	/// Keeps at most 33 characters plus the terminator. Longer text is truncated when marshalled.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 34)]
	public string Info;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public VersionInfo Duplicate()
	{
		return new VersionInfo
		{
			Language = LANGUAGE.NONE,
			Country = COUNTRY.NONE
		};
	}
}
