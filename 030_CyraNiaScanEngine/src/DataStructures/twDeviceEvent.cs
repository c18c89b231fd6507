using System.Runtime.InteropServices;
using CyraNia.ScanEngine.Enumerations;

namespace CyraNia.ScanEngine.DataStructures
{
    /// <summary>
    /// Which fields hold data depends on Event; the rest are left as the driver sets them.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=2)]
    public class twDeviceEvent
    {
        /// <summary>
        /// TW_UINT16 
        /// </summary>
        public DeviceEvent Event;
        /// <summary>
        /// TW_STR255
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string DeviceName;
        /// <summary>
        /// TW_UINT32 
        /// </summary>
        public uint BatteryMinutes;
        /// <summary>
        /// TW_INT16
        /// </summary>
        public short BatteryPercentage;
        /// <summary>
        /// TW_INT32 
        /// </summary>
        public int PowerSupply;
        /// <summary>
        /// TW_FIX32
        /// </summary>
        public twFix32 XResolution;
        /// <summary>
        /// TW_FIX32
        /// </summary>
        public twFix32 YResolution;
        /// <summary>
        /// TW_UINT32
        /// </summary>
        public uint FlashUsed2;
        /// <summary>
        /// TW_UINT32
        /// </summary>
        public uint AutomaticCapture;
        /// <summary>
        /// TW_UINT32
        /// </summary>
        public uint TimeBeforeFirstCapture;
        /// <summary>
        /// TW_UINT32
        /// </summary>
        public uint TimeBetweenCaptures;
    }	
}
