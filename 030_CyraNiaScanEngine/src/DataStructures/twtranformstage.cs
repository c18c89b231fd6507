/*
 * Holds one transform stage: exactly three twDecodeFunction records stored inline, back to back,
 * as the Decode array.
 */
using System.Runtime.InteropServices;

namespace CyraNia.ScanEngine.DataStructures
{
    [StructLayout(LayoutKind.Sequential, Pack=2)]
    public struct twTranformStage
    {
        /// <summary>
        /// TW_DECODEFUNCTION[TWON_ARRAY(TW_DECODEFUNCTION, 3)] 
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public twDecodeFunction[] Decode;
    }
}
