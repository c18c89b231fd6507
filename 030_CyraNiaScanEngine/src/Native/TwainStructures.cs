using System;
using System.Runtime.InteropServices;
using CyraNia.Shared.ImgScan.Twain;

namespace CyraNia.ScanEngine
{
    // The TWAIN records the engine exchanges with the source manager, laid out as the TWAIN
    // specification gives them (2-byte packing).

    /// <summary>TW_IDENTITY: who is calling (the application) or being called (a source).</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2, CharSet = CharSet.Ansi)]
    public class Identity
    {
        public int Id;
        public TwainVersion Version;
        public short ProtocolMajor;
        public short ProtocolMinor;
        public int SupportedGroups;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 34)]
        public string Manufacturer;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 34)]
        public string ProductFamily;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 34)]
        public string ProductName;

        public Identity Clone()
        {
            return (Identity)MemberwiseClone();
        }
    }

    /// <summary>TW_VERSION.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2, CharSet = CharSet.Ansi)]
    public struct TwainVersion
    {
        public short MajorNum;
        public short MinorNum;
        public LANGUAGE Language;
        public COUNTRY Country;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 34)]
        public string Info;
    }

    /// <summary>TW_EVENT: a window message handed to the source, and the source's answer.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public struct TwainEvent
    {
        public IntPtr EventPtr;
        public MSG Message;
    }

    /// <summary>The Windows MSG record that TW_EVENT points at.</summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct WinMsg
    {
        public IntPtr hwnd;
        public int message;
        public IntPtr wParam;
        public IntPtr lParam;
        public int time;
        public int x;
        public int y;
    }

    /// <summary>TW_PENDINGXFERS.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public class PendingXfers
    {
        public short Count;
        public int EOJ;
    }

    /// <summary>TW_FIX32: a fixed-point number, whole part and 1/65536 fractions.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public struct TW_FIX32
    {
        public short WholeNumber;
        public ushort FractionNumber;

        public TW_FIX32(float value)
        {
            int scaled = (int)(value * 65536f + (value < 0 ? -0.5f : 0.5f));
            WholeNumber = (short)(scaled >> 16);
            FractionNumber = (ushort)(scaled & 0xFFFF);
        }

        public float Floating
        {
            get { return WholeNumber + FractionNumber / 65536f; }
        }

        public override string ToString()
        {
            return Floating.ToString();
        }
    }

    /// <summary>TW_FRAME.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public struct TW_FRAME
    {
        public TW_FIX32 Left;
        public TW_FIX32 Top;
        public TW_FIX32 Right;
        public TW_FIX32 Bottom;
    }

    /// <summary>TW_IMAGELAYOUT.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public class ImageArea
    {
        public TW_FRAME Frame;
        public int DocumentNumber;
        public int PageNumber;
        public int FrameNumber;
    }

    /// <summary>TW_IMAGEINFO.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public class ImageInfo
    {
        public TW_FIX32 XResolution;
        public TW_FIX32 YResolution;
        public int ImageWidth;
        public int ImageLength;
        public short SamplesPerPixel;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public short[] BitsPerSample = new short[8];
        public short BitsPerPixel;
        public short Planar;
        public short PixelType;
        public short Compression;
    }

    /// <summary>TW_SETUPFILEXFER.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2, CharSet = CharSet.Ansi)]
    public struct SetupFileXfer
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string FileName;
        [MarshalAs(UnmanagedType.U2)]
        public ICAP_IMAGEFILEFORMAT Format;
        public short VRefNum;
    }

    /// <summary>TW_SETUPMEMXFER.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public struct SetupMemXfer
    {
        public uint MinBufSize;
        public uint MaxBufSize;
        public uint Preferred;
    }

    /// <summary>TW_MEMORY.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public struct TwainMemory
    {
        public TWMF Flags;
        public uint Length;
        public IntPtr TheMem;
    }

    /// <summary>TW_IMAGEMEMXFER.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public class ImageMemoryXfer
    {
        public ushort Compression;
        public uint BytesPerRow;
        public uint Columns;
        public uint Rows;
        public uint XOffset;
        public uint YOffset;
        public uint BytesWritten;
        public TwainMemory Memory;
    }

    /// <summary>TW_USERINTERFACE.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public class ControlDS_INPUT_ENABLE
    {
        public ushort bShowUI;
        public ushort bModalUI;
        public IntPtr hParent;
    }

    /// <summary>TW_STATUS.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public class TwainStatus
    {
        public TWCC ConditionCode;
        public ushort Reserved;
    }

    /// <summary>TW_CAPABILITY: the capability id, its container type and the container's handle.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public class TwainCapability
    {
        public ushort Capability;
        public TWON ContainerType;
        public IntPtr Handle;
    }

    /// <summary>TW_ENTRYPOINT: the TWAIN 2 manager's memory functions.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public class TwainEntryPoint
    {
        public int Size = Marshal.SizeOf(typeof(TwainEntryPoint));
        public IntPtr DSM_Entry;
        public IntPtr DSM_MemAllocate;
        public IntPtr DSM_MemFree;
        public IntPtr DSM_MemLock;
        public IntPtr DSM_MemUnlock;
    }

    /// <summary>A TWAIN call that failed in a way the caller must unwind.</summary>
    internal class ExceptionTwain : Exception
    {
        internal ExceptionTwain(string message) : base(message)
        {
        }
    }
}
