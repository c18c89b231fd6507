/*
 * An interop identity record: an id, a version, protocol major and minor numbers, supported-group
 * flags, and three fixed-width name strings.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using CyraNia.Shared.ImgScan.Twain;

using Twain.Versioning;

namespace Twain.Identity;

[StructLayout(LayoutKind.Sequential, Pack = 2)]
internal class TwainIdentity
{
    public int Id;

    public VersionInfo Version;

    public short ProtocolMajor;

    public short ProtocolMinor;

    [MarshalAs(UnmanagedType.U4)]
    public int SupportedGroups;

    /// <summary>
    /// ByValTStr with SizeConst 34 stores the text inline in a 34-character buffer that includes
    /// the terminator. At most 33 characters survive marshalling, and longer names are cut.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 34)]
    public string? Manufacturer;

    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 34)]
    public string? ProductFamily;

    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 34)]
    public string? ProductName;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public TwainIdentity? Clone()
    {
        return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public TwainIdentity()
    {
    }
}
