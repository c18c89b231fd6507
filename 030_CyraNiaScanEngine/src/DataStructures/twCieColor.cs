/*
 * Mirrors the native CIE color record field by field, in declaration order with 2-byte packing.
 * Each of the two transform stages carries three decode functions inline. Samples marshals exactly
 * one twFix32, so any further native samples are not read through this field.
 */
using System.Runtime.InteropServices;
using CyraNia.ScanEngine.Enumerations;

namespace CyraNia.ScanEngine.DataStructures
{
    [StructLayout(LayoutKind.Sequential, Pack=2)]
    public struct twCieColor
    {
        public CyraNia.ScanEngine.Enumerations.PixelType ColorSpace;
        public short LowEndian;
        public short DeviceDependent;
        public int VersionNumber;
        public twTranformStage StageABC;
        public twTranformStage StageLMN;
        public twCiePoint WhitePoint;
        public twCiePoint BlackPoint;
        public twCiePoint WhitePaper;
        public twCiePoint BlackInk;
        /// <summary>
        /// TW_FIX32[]
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
        public twFix32[] Samples;
    }
}
