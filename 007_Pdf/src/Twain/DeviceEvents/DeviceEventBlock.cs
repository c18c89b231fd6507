/*
 * An interop record for a device event, holding the event code, device name, battery and power
 * state, resolutions, and capture timing fields.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using CyraNia.Shared.ImgScan.Twain;

using Twain.Text255;
using Twain.Fixed;

namespace Twain.DeviceEvents;

[StructLayout(LayoutKind.Sequential, Pack = 2)]
internal class DeviceEventBlock
{
    /// <summary>
    /// Forced to 2 bytes; the padding field after it places DeviceName at byte 4.
    /// </summary>
    [MarshalAs(UnmanagedType.U2)]
    public CAP_DEVICEEVENT Event;

    private ushort padding;

    public String255 DeviceName;

    public uint BatteryMinutes;

    public short BatteryPercentage;

    public int PowerSupply;

    public Fix32 XResolution;

    public Fix32 YResolution;

    public uint FlashUsed;

    public uint AutomaticCapture;

    public uint TimeBeforeFirstCapture;

    public uint TimeBetweenCaptures;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public DeviceEventBlock()
    {
    }
}
