/*
 * Disposable record holding a capability id, a TWON container identity, a native handle and a
 * managed value, packed to 2 bytes. Four generic static factories take either a CAPABILITIES value
 * or a raw ushort id together with a value. Private builders take an item type and a message and
 * return a CapabilityItem, a CapabilityList, a CapabilityValues2 or an ImageLayout. A family of
 * Read helpers takes a native pointer and an offset passed by reference, so the byte-level readers
 * move that shared offset forward and successive calls walk one buffer in order.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using CyraNia.Shared.ImgScan.Twain;
using Twain.Capabilities;
using Twain.Enumerations;
using Twain.Fixed;
using Twain.Geometry;
using Twain.Items;
using Twain.Layouts;

namespace Twain.Messaging;

[StructLayout(LayoutKind.Sequential, Pack = 2)]
internal class TwainMessage : IDisposable
{
	private ushort capabilityId;

	public TWON Identity;

	private IntPtr handle;

	public object Value;

	/// <summary>
	/// The constructor is protected, so outside code gets instances only through the static Create
	/// methods or a derived class.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	protected TwainMessage(ushort capabilityId, TWON container, object value)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Execute()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static TwainMessage CreateCapability<T0>(CAPABILITIES capability, T0 value)
	{
		return null;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static TwainMessage CreateMessage<T0>(ushort capability, T0 value)
	{
		return null;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static TwainMessage CreateCapabilitySet<T0>(CAPABILITIES capability, T0 value)
	{
		return null;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static TwainMessage CreateDataMessage<T0>(ushort capability, T0 value)
	{
		return null;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Dispose()
	{
	}

	/// <summary>
	/// Protected and virtual so that derived message types can extend cleanup.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	protected virtual void Dispose(bool disposing)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private static CapabilityItem BuildItem(ushort itemType, TwainMessage message)
	{
		return null;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private static CapabilityList BuildList(ushort itemType, TwainMessage message)
	{
		return null;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private static CapabilityValues2 BuildValues(ushort itemType, TwainMessage message)
	{
		return null;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private static ImageLayout BuildLayout(ushort itemType, TwainMessage message)
	{
		return null;
	}

	/// <summary>
	/// The pointer is taken as the address of a byte pointer. It is dereferenced once to reach the
	/// buffer, then the byte at offset is read and offset is post-incremented. Example: offset 3
	/// reads buffer[3] and leaves offset at 4.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	private unsafe static byte ReadInt8(IntPtr pointer, ref int offset)
	{
		return (byte)(*(*(byte**)(void*)(IntPtr)pointer + offset++));
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private static short ReadInt16(IntPtr pointer, ref int offset)
	{
		return 0;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private static int ReadInt32(IntPtr pointer, ref int offset)
	{
		return 0;
	}

	/// <summary>
	/// Same double dereference as ReadInt8. Because of the post-increment, the caller's offset has
	/// already moved past the byte when this returns.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	private unsafe static byte ReadUInt8(IntPtr pointer, ref int offset)
	{
		return (byte)(*(*(byte**)(void*)(IntPtr)pointer + offset++));
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private static ushort ReadUInt16(IntPtr pointer, ref int offset)
	{
		return 0;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private static uint ReadUInt32(IntPtr pointer, ref int offset)
	{
		return 0u;
	}

	/// <summary>
	/// Any nonzero byte reads as true, so 0x01 and 0xFF both give true. Offset moves forward one
	/// byte, as in ReadInt8.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	private unsafe static bool ReadBool(IntPtr pointer, ref int offset)
	{
		return (*(byte**)(void*)(IntPtr)pointer)[offset++] != 0;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private static Fix32 ReadFix32(IntPtr pointer, ref int offset)
	{
		return null;
	}

	/// <summary>
	/// ReadFrame and ReadMediumText are internal while the other readers are private, so other
	/// types in the assembly can call these two with their own offset.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static Frame ReadFrame(IntPtr pointer, ref int offset)
	{
		return null;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private static string ReadTinyText(IntPtr pointer, ref int offset)
	{
		return null;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private static string ReadShortText(IntPtr pointer, ref int offset)
	{
		return null;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private static string ReadSmallText(IntPtr pointer, ref int offset)
	{
		return null;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static string ReadMediumText(IntPtr pointer, ref int offset)
	{
		return null;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private static string ReadLongText(IntPtr pointer, ref int offset)
	{
		return null;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private static string ReadLargeText(IntPtr pointer, ref int offset)
	{
		return null;
	}
}
