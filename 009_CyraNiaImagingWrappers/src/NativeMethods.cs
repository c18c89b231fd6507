using System;
using System.Runtime.InteropServices;

/// <summary>
/// The FreeImage entry points that FreeImageWrapper calls (FreeImage.h), imported from the native
/// FreeImage library, with the native handle types and enums they take. The original assembly had
/// FreeImage linked into its own image; here the library is loaded by name ("FreeImage", mapped for
/// Mono to Debian's libfreeimage.so.3 by CyraNia.Imaging.Wrappers.dll.config). BOOL results are
/// ints, nonzero on success.
/// </summary>
internal static unsafe class NativeMethods
{
    private const string FreeImage = "FreeImage";

    // Opaque FreeImage handles (FI_STRUCT in FreeImage.h).
    internal struct FIBITMAP { public void* data; }
    internal struct FIMEMORY { public void* data; }
    internal struct FIMULTIBITMAP { public void* data; }
    internal struct FITAG { public void* data; }
    internal struct FIMETADATA { public void* data; }

    // RGBQUAD in FreeImage's little-endian (BGR) layout.
    internal struct tagRGBQUAD
    {
        public byte rgbBlue;
        public byte rgbGreen;
        public byte rgbRed;
        public byte rgbReserved;
    }

    // FreeImage.h's enums. Values pass through from the public enums of FreeImageEngine.cs, which
    // carry the same numbers; only the members the wrapper names are listed.
    internal enum FREE_IMAGE_FORMAT { FIF_UNKNOWN = -1 }
    internal enum FREE_IMAGE_TYPE { FIT_UNKNOWN = 0, FIT_BITMAP = 1 }
    internal enum FREE_IMAGE_COLOR_TYPE { FIC_PALETTE = 3 }
    internal enum FREE_IMAGE_FILTER { }
    internal enum FREE_IMAGE_QUANTIZE { }
    internal enum FREE_IMAGE_DITHER { }
    internal enum FREE_IMAGE_MDTYPE { }
    internal enum FREE_IMAGE_MDMODEL { }

    [DllImport(FreeImage)]
    internal static extern FIBITMAP* FreeImage_Allocate(int width, int height, int bpp, uint redMask, uint greenMask, uint blueMask);

    [DllImport(FreeImage)]
    internal static extern FIBITMAP* FreeImage_AllocateT(FREE_IMAGE_TYPE type, int width, int height, int bpp, uint redMask, uint greenMask, uint blueMask);

    [DllImport(FreeImage)]
    internal static extern void FreeImage_AppendPage(FIMULTIBITMAP* bitmap, FIBITMAP* data);

    [DllImport(FreeImage)]
    internal static extern int FreeImage_CloneMetadata(FIBITMAP* destination, FIBITMAP* source);

    [DllImport(FreeImage)]
    internal static extern void FreeImage_CloseMemory(FIMEMORY* stream);

    [DllImport(FreeImage)]
    internal static extern int FreeImage_CloseMultiBitmap(FIMULTIBITMAP* bitmap, int flags);

    [DllImport(FreeImage)]
    internal static extern FIBITMAP* FreeImage_ColorQuantize(FIBITMAP* dib, FREE_IMAGE_QUANTIZE quantize);

    [DllImport(FreeImage)]
    internal static extern FIBITMAP* FreeImage_ColorQuantizeEx(FIBITMAP* dib, FREE_IMAGE_QUANTIZE quantize, int paletteSize, int reserveSize, tagRGBQUAD* reservePalette);

    [DllImport(FreeImage)]
    internal static extern FIBITMAP* FreeImage_ConvertTo16Bits555(FIBITMAP* dib);

    [DllImport(FreeImage)]
    internal static extern FIBITMAP* FreeImage_ConvertTo16Bits565(FIBITMAP* dib);

    [DllImport(FreeImage)]
    internal static extern FIBITMAP* FreeImage_ConvertTo24Bits(FIBITMAP* dib);

    [DllImport(FreeImage)]
    internal static extern FIBITMAP* FreeImage_ConvertTo32Bits(FIBITMAP* dib);

    [DllImport(FreeImage)]
    internal static extern FIBITMAP* FreeImage_ConvertTo4Bits(FIBITMAP* dib);

    [DllImport(FreeImage)]
    internal static extern FIBITMAP* FreeImage_ConvertTo8Bits(FIBITMAP* dib);

    [DllImport(FreeImage)]
    internal static extern FIBITMAP* FreeImage_ConvertToFloat(FIBITMAP* dib);

    [DllImport(FreeImage)]
    internal static extern FIBITMAP* FreeImage_ConvertToGreyscale(FIBITMAP* dib);

    [DllImport(FreeImage)]
    internal static extern FIBITMAP* FreeImage_ConvertToRGB16(FIBITMAP* dib);

    [DllImport(FreeImage)]
    internal static extern FIBITMAP* FreeImage_ConvertToRGBA16(FIBITMAP* dib);

    [DllImport(FreeImage)]
    internal static extern FIBITMAP* FreeImage_ConvertToRGBAF(FIBITMAP* dib);

    [DllImport(FreeImage)]
    internal static extern FIBITMAP* FreeImage_ConvertToRGBF(FIBITMAP* dib);

    [DllImport(FreeImage)]
    internal static extern FIBITMAP* FreeImage_ConvertToStandardType(FIBITMAP* dib, int scaleLinear);

    [DllImport(FreeImage)]
    internal static extern FIBITMAP* FreeImage_ConvertToType(FIBITMAP* dib, FREE_IMAGE_TYPE type, int scaleLinear);

    [DllImport(FreeImage)]
    internal static extern FIBITMAP* FreeImage_ConvertToUINT16(FIBITMAP* dib);

    [DllImport(FreeImage)]
    internal static extern FITAG* FreeImage_CreateTag();

    [DllImport(FreeImage)]
    internal static extern void FreeImage_DeInitialise();

    [DllImport(FreeImage)]
    internal static extern void FreeImage_DeletePage(FIMULTIBITMAP* bitmap, int page);

    [DllImport(FreeImage)]
    internal static extern FIBITMAP* FreeImage_Dither(FIBITMAP* dib, FREE_IMAGE_DITHER algorithm);

    [DllImport(FreeImage)]
    internal static extern int FreeImage_FIFSupportsExportType(FREE_IMAGE_FORMAT format, FREE_IMAGE_TYPE type);

    [DllImport(FreeImage)]
    internal static extern int FreeImage_FIFSupportsReading(FREE_IMAGE_FORMAT format);

    [DllImport(FreeImage)]
    internal static extern int FreeImage_FIFSupportsWriting(FREE_IMAGE_FORMAT format);

    [DllImport(FreeImage)]
    internal static extern void FreeImage_FindCloseMetadata(FIMETADATA* handle);

    [DllImport(FreeImage)]
    internal static extern uint FreeImage_GetBPP(FIBITMAP* dib);

    [DllImport(FreeImage)]
    internal static extern int FreeImage_GetBackgroundColor(FIBITMAP* dib, tagRGBQUAD* color);

    [DllImport(FreeImage)]
    internal static extern uint FreeImage_GetBlueMask(FIBITMAP* dib);

    [DllImport(FreeImage)]
    internal static extern FREE_IMAGE_COLOR_TYPE FreeImage_GetColorType(FIBITMAP* dib);

    [DllImport(FreeImage)]
    internal static extern uint FreeImage_GetColorsUsed(FIBITMAP* dib);

    [DllImport(FreeImage)]
    internal static extern uint FreeImage_GetDotsPerMeterX(FIBITMAP* dib);

    [DllImport(FreeImage)]
    internal static extern uint FreeImage_GetDotsPerMeterY(FIBITMAP* dib);

    [DllImport(FreeImage)]
    internal static extern FREE_IMAGE_FORMAT FreeImage_GetFileType(sbyte* fileName, int size);

    [DllImport(FreeImage)]
    internal static extern FREE_IMAGE_FORMAT FreeImage_GetFileTypeFromMemory(FIMEMORY* stream, int size);

    [DllImport(FreeImage)]
    internal static extern uint FreeImage_GetGreenMask(FIBITMAP* dib);

    [DllImport(FreeImage)]
    internal static extern uint FreeImage_GetHeight(FIBITMAP* dib);

    [DllImport(FreeImage)]
    internal static extern FREE_IMAGE_TYPE FreeImage_GetImageType(FIBITMAP* dib);

    [DllImport(FreeImage)]
    internal static extern int FreeImage_GetPageCount(FIMULTIBITMAP* bitmap);

    [DllImport(FreeImage)]
    internal static extern tagRGBQUAD* FreeImage_GetPalette(FIBITMAP* dib);

    [DllImport(FreeImage)]
    internal static extern uint FreeImage_GetPitch(FIBITMAP* dib);

    [DllImport(FreeImage)]
    internal static extern uint FreeImage_GetRedMask(FIBITMAP* dib);

    [DllImport(FreeImage)]
    internal static extern ushort FreeImage_GetTagID(FITAG* tag);

    [DllImport(FreeImage)]
    internal static extern uint FreeImage_GetTagLength(FITAG* tag);

    [DllImport(FreeImage)]
    internal static extern FREE_IMAGE_MDTYPE FreeImage_GetTagType(FITAG* tag);

    [DllImport(FreeImage)]
    internal static extern uint FreeImage_GetTransparencyCount(FIBITMAP* dib);

    [DllImport(FreeImage)]
    internal static extern byte* FreeImage_GetTransparencyTable(FIBITMAP* dib);

    [DllImport(FreeImage)]
    internal static extern sbyte* FreeImage_GetVersion();

    [DllImport(FreeImage)]
    internal static extern uint FreeImage_GetWidth(FIBITMAP* dib);

    [DllImport(FreeImage)]
    internal static extern int FreeImage_HasBackgroundColor(FIBITMAP* dib);

    [DllImport(FreeImage)]
    internal static extern void FreeImage_Initialise(int loadLocalPluginsOnly);

    [DllImport(FreeImage)]
    internal static extern void FreeImage_InsertPage(FIMULTIBITMAP* bitmap, int page, FIBITMAP* data);

    [DllImport(FreeImage)]
    internal static extern int FreeImage_Invert(FIBITMAP* dib);

    [DllImport(FreeImage)]
    internal static extern int FreeImage_IsTransparent(FIBITMAP* dib);

    [DllImport(FreeImage)]
    internal static extern FIBITMAP* FreeImage_Load(FREE_IMAGE_FORMAT format, sbyte* fileName, int flags);

    [DllImport(FreeImage)]
    internal static extern FIBITMAP* FreeImage_LoadFromMemory(FREE_IMAGE_FORMAT format, FIMEMORY* stream, int flags);

    [DllImport(FreeImage)]
    internal static extern FIMULTIBITMAP* FreeImage_LoadMultiBitmapFromMemory(FREE_IMAGE_FORMAT format, FIMEMORY* stream, int flags);

    [DllImport(FreeImage)]
    internal static extern int FreeImage_MovePage(FIMULTIBITMAP* bitmap, int target, int source);

    [DllImport(FreeImage)]
    internal static extern FIMEMORY* FreeImage_OpenMemory(byte* data, uint sizeInBytes);

    [DllImport(FreeImage)]
    internal static extern FIMULTIBITMAP* FreeImage_OpenMultiBitmap(FREE_IMAGE_FORMAT format, sbyte* fileName, int createNew, int readOnly, int keepCacheInMemory, int flags);

    [DllImport(FreeImage)]
    internal static extern FIBITMAP* FreeImage_Rescale(FIBITMAP* dib, int width, int height, FREE_IMAGE_FILTER filter);

    [DllImport(FreeImage)]
    internal static extern int FreeImage_SetBackgroundColor(FIBITMAP* dib, tagRGBQUAD* color);

    [DllImport(FreeImage)]
    internal static extern void FreeImage_SetDotsPerMeterX(FIBITMAP* dib, uint resolution);

    [DllImport(FreeImage)]
    internal static extern void FreeImage_SetDotsPerMeterY(FIBITMAP* dib, uint resolution);

    [DllImport(FreeImage)]
    internal static extern int FreeImage_SetMetadata(FREE_IMAGE_MDMODEL model, FIBITMAP* dib, sbyte* key, FITAG* tag);

    [DllImport(FreeImage)]
    internal static extern int FreeImage_SetTagID(FITAG* tag, ushort id);

    [DllImport(FreeImage)]
    internal static extern int FreeImage_SetTagLength(FITAG* tag, uint length);

    [DllImport(FreeImage)]
    internal static extern int FreeImage_SetTagType(FITAG* tag, FREE_IMAGE_MDTYPE type);

    [DllImport(FreeImage)]
    internal static extern int FreeImage_SetTagValue(FITAG* tag, void* value);

    [DllImport(FreeImage)]
    internal static extern void FreeImage_SetTransparencyTable(FIBITMAP* dib, byte* table, int count);

    [DllImport(FreeImage)]
    internal static extern FIBITMAP* FreeImage_Threshold(FIBITMAP* dib, byte threshold);

    [DllImport(FreeImage)]
    internal static extern void FreeImage_Unload(FIBITMAP* dib);

    [DllImport(FreeImage)]
    private static extern int FreeImage_Save(FREE_IMAGE_FORMAT format, FIBITMAP* dib, sbyte* fileName, int flags);

    [DllImport(FreeImage, EntryPoint = "FreeImage_SaveU")]
    private static extern int FreeImage_SaveW(FREE_IMAGE_FORMAT format, FIBITMAP* dib, char* fileName, int flags);

    /// <summary>
    /// FreeImage opens wide-character paths only on Windows (elsewhere FreeImage_SaveU always
    /// fails), so other systems save through FreeImage_Save with the path in the system's 8-bit
    /// encoding.
    /// </summary>
    internal static int FreeImage_SaveU(FREE_IMAGE_FORMAT format, FIBITMAP* dib, char* fileName, int flags)
    {
        if (Environment.OSVersion.Platform == PlatformID.Win32NT)
        {
            return FreeImage_SaveW(format, dib, fileName, flags);
        }
        IntPtr path = Marshal.StringToHGlobalAnsi(fileName == null ? null : new string(fileName));
        try
        {
            return FreeImage_Save(format, dib, (sbyte*)path, flags);
        }
        finally
        {
            Marshal.FreeHGlobal(path);
        }
    }

    /// <summary>
    /// A null string gives a null pointer; otherwise a native 8-bit copy (UTF-8 under Mono), which
    /// the caller owns.
    /// </summary>
    internal static sbyte* ToAnsiPointer(string s)
    {
        return (sbyte*)Marshal.StringToHGlobalAnsi(s);
    }

    /// <summary>
    /// A null string gives a null pointer; otherwise a native UTF-16 copy, which the caller owns.
    /// </summary>
    internal static char* ToUnicodePointer(string s)
    {
        return (char*)Marshal.StringToHGlobalUni(s);
    }

    /// <summary>
    /// A native block of the given size, released with delete.
    /// </summary>
    internal static void* AllocateMemory(uint size)
    {
        return (void*)Marshal.AllocHGlobal((IntPtr)size);
    }

    internal static void delete(void* block)
    {
        Marshal.FreeHGlobal((IntPtr)block);
    }
}
