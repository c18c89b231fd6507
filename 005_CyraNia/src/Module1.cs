/*
 * Declares the native functions this mixed managed/native module calls: FreeImage bitmap,
 * memory-stream and metadata routines, C runtime, COM/OLE and kernel32 imports. It also adds small
 * managed helpers for string marshalling, tolerant floating-point comparison, angle arithmetic, a
 * log-gamma approximation and fixed-parameter line-segment detection. Module startup stores a
 * failure message in a GCHandle held in the first eight bytes of a LanguageSupport block, and each
 * stage overwrites that message before it runs, so an exception can be rethrown as
 * ModuleLoadException naming the failing stage. kz is incremented in InitializeLanguageSupport and
 * decremented in DomainUnload or Cleanup, and rs is called when it reaches zero. A
 * reference-counted lock object backs EnterLock and ExitLock. The two _initatexit functions start
 * each exit list empty, with matching encoded begin and end pointers.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security;
using System.Security.Permissions;
using System.Threading;

internal partial class Module1
{
/// <summary>
/// These FreeImage declarations carry no DllImport and are bound as unmanaged methods with
/// PreserveSig, so results come back as raw values. FreeImage BOOL results arrive as int, where
/// nonzero means success.
/// </summary>
[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe uint FreeImage_GetBlueMask(FIBITMAP* dib);

/// <summary>
/// Returns a new, empty bitmap of width by height pixels at bpp bits per pixel, or null if
/// allocation fails; every bitmap obtained this way must eventually be passed to FreeImage_Unload.
/// </summary>
[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe FIBITMAP* FreeImage_Allocate(int width, int height, int bpp, uint redMask, uint greenMask, uint blueMask);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe uint FreeImage_GetGreenMask(FIBITMAP* dib);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe int FreeImage_CloneMetadata(FIBITMAP* destination, FIBITMAP* source);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe int FreeImage_SetMetadata(FREE_IMAGE_MDMODEL model, FIBITMAP* dib, sbyte* key, FITAG* tag);

/// <summary>
/// Conversion calls like this one return a newly allocated bitmap and leave the source as it was,
/// so the caller must unload the source and the result separately.
/// </summary>
[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe FIBITMAP* FreeImage_ConvertToRGBAF(FIBITMAP* dib);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe uint FreeImage_GetBPP(FIBITMAP* dib);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern int FreeImage_FIFSupportsExportType(FREE_IMAGE_FORMAT format, FREE_IMAGE_TYPE type);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe void FreeImage_FindCloseMetadata(FIMETADATA* handle);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe void* FreeImage_GetTagValue(FITAG* tag);

/// <summary>
/// Copies the pixels into a caller-supplied buffer that must hold at least pitch times height
/// bytes; a nonzero topDown puts the image's top row first, because FreeImage stores rows
/// bottom-up.
/// </summary>
[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe void FreeImage_ConvertToRawBits(byte* bits, FIBITMAP* dib, int pitch, uint bpp, uint redMask, uint greenMask, uint blueMask, int topDown);

/// <summary>
/// With a buffer, the stream reads from that caller-owned memory, which must outlive the stream;
/// with a null pointer and zero size, FreeImage creates its own growable buffer. Either way,
/// release the stream with FreeImage_CloseMemory.
/// </summary>
[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe FIMEMORY* FreeImage_OpenMemory(byte* data, uint sizeInBytes);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe int FreeImage_IsTransparent(FIBITMAP* dib);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe FIBITMAP* FreeImage_ConvertToRGBA16(FIBITMAP* dib);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe FIBITMAP* FreeImage_ColorQuantize(FIBITMAP* dib, FREE_IMAGE_QUANTIZE quantize);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe byte* FreeImage_GetTransparencyTable(FIBITMAP* dib);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe int FreeImage_SetTagID(FITAG* tag, ushort id);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe FIBITMAP* FreeImage_Threshold(FIBITMAP* dib, byte threshold);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe int FreeImage_SetTagLength(FITAG* tag, uint length);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe FIBITMAP* FreeImage_ConvertToStandardType(FIBITMAP* dib, int scaleLinear);

/// <summary>
/// Writes an encoded image into the stream; read the bytes back with FreeImage_AcquireMemory, whose
/// data pointer points into the stream and is valid only until FreeImage_CloseMemory.
/// </summary>
[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe int FreeImage_SaveToMemory(FREE_IMAGE_FORMAT format, FIBITMAP* dib, FIMEMORY* stream, int flags);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe FIBITMAP* FreeImage_ConvertTo8Bits(FIBITMAP* dib);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe void* NewArray(ulong size);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe int FreeImage_SetBackgroundColor(FIBITMAP* dib, tagRGBQUAD* color);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe uint FreeImage_GetWidth(FIBITMAP* dib);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe FREE_IMAGE_COLOR_TYPE FreeImage_GetColorType(FIBITMAP* dib);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe sbyte* FreeImage_GetVersion();

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern void FreeImage_DeInitialise();

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe int FreeImage_SetTagValue(FITAG* tag, void* value);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe uint FreeImage_GetTransparencyCount(FIBITMAP* dib);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe int FreeImage_CloseMultiBitmap(FIMULTIBITMAP* bitmap, int flags);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe uint FreeImage_GetRedMask(FIBITMAP* dib);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe FIBITMAP* FreeImage_Rescale(FIBITMAP* dib, int width, int height, FREE_IMAGE_FILTER filter);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe FIBITMAP* FreeImage_ConvertToRGB16(FIBITMAP* dib);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe int FreeImage_GetPageCount(FIMULTIBITMAP* bitmap);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe FIBITMAP* FreeImage_Load(FREE_IMAGE_FORMAT format, sbyte* fileName, int flags);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe FIBITMAP* FreeImage_ConvertToUINT16(FIBITMAP* dib);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern int FreeImage_FIFSupportsWriting(FREE_IMAGE_FORMAT format);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe int FreeImage_SetTagType(FITAG* tag, FREE_IMAGE_MDTYPE type);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe void FreeImage_DeletePage(FIMULTIBITMAP* bitmap, int page);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe void FreeImage_SetDotsPerMeterX(FIBITMAP* dib, uint resolution);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe FREE_IMAGE_MDTYPE FreeImage_GetTagType(FITAG* tag);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe uint FreeImage_GetDotsPerMeterX(FIBITMAP* dib);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe FITAG* FreeImage_CreateTag();

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe int FreeImage_Invert(FIBITMAP* dib);

/// <summary>
/// Rows are stored bottom-up, so scanline 0 is the bottom row of the image; the pointer refers to
/// the bitmap's own pixel memory.
/// </summary>
[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe byte* FreeImage_GetScanLine(FIBITMAP* dib, int scanline);

/// <summary>
/// The pitch is the byte length of one row, padded to a multiple of four; for example, a
/// 3-pixel-wide 24-bit row needs 9 bytes and is padded to 12.
/// </summary>
[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe uint FreeImage_GetPitch(FIBITMAP* dib);

/// <summary>
/// Starts a metadata walk: the first tag comes back through tag and the returned handle is null
/// when the model has no tags. Call FreeImage_FindNextMetadata until it returns 0, then release the
/// handle with FreeImage_FindCloseMetadata.
/// </summary>
[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe FIMETADATA* FreeImage_FindFirstMetadata(FREE_IMAGE_MDMODEL model, FIBITMAP* dib, FITAG** tag);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe void delete(void* block);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe FIBITMAP* FreeImage_ConvertFromRawBits(byte* bits, int width, int height, int pitch, uint bpp, uint redMask, uint greenMask, uint blueMask, int topDown);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe void FreeImage_InsertPage(FIMULTIBITMAP* bitmap, int page, FIBITMAP* data);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe FIBITMAP* FreeImage_ConvertTo16Bits555(FIBITMAP* dib);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe FIBITMAP* FreeImage_ConvertTo16Bits565(FIBITMAP* dib);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern int FreeImage_FIFSupportsReading(FREE_IMAGE_FORMAT format);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe FIBITMAP* FreeImage_ConvertTo32Bits(FIBITMAP* dib);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe void FreeImage_CloseMemory(FIMEMORY* stream);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe int FreeImage_FindNextMetadata(FIMETADATA* handle, FITAG** tag);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe FIBITMAP* FreeImage_Dither(FIBITMAP* dib, FREE_IMAGE_DITHER algorithm);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe FIBITMAP* FreeImage_ConvertTo4Bits(FIBITMAP* dib);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe FIBITMAP* FreeImage_ConvertToRGBF(FIBITMAP* dib);

/// <summary>
/// The memory stream must stay open for as long as the returned multi-page bitmap is in use, and
/// the bitmap is closed with FreeImage_CloseMultiBitmap.
/// </summary>
[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe FIMULTIBITMAP* FreeImage_LoadMultiBitmapFromMemory(FREE_IMAGE_FORMAT format, FIMEMORY* stream, int flags);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe FREE_IMAGE_FORMAT FreeImage_GetFileType(sbyte* fileName, int size);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe void* @new(ulong size);

/// <summary>
/// Takes a wide-character file name, the format that StringToUnicodePointer produces.
/// </summary>
[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe int FreeImage_SaveU(FREE_IMAGE_FORMAT format, FIBITMAP* dib, char* fileName, int flags);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe FIBITMAP* FreeImage_ColorQuantizeEx(FIBITMAP* dib, FREE_IMAGE_QUANTIZE quantize, int paletteSize, int reserveSize, tagRGBQUAD* reservePalette);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe FREE_IMAGE_FORMAT FreeImage_GetFileTypeFromMemory(FIMEMORY* stream, int size);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe FIBITMAP* FreeImage_ConvertToType(FIBITMAP* dib, FREE_IMAGE_TYPE type, int scaleLinear);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe void FreeImage_AppendPage(FIMULTIBITMAP* bitmap, FIBITMAP* data);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe FIBITMAP* FreeImage_LoadFromMemory(FREE_IMAGE_FORMAT format, FIMEMORY* stream, int flags);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe uint FreeImage_GetColorsUsed(FIBITMAP* dib);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe FIBITMAP* FreeImage_ConvertToGreyscale(FIBITMAP* dib);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe int FreeImage_MovePage(FIMULTIBITMAP* bitmap, int target, int source);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe FIBITMAP* FreeImage_ConvertTo24Bits(FIBITMAP* dib);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe void FreeImage_Unload(FIBITMAP* dib);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe uint FreeImage_GetHeight(FIBITMAP* dib);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe int FreeImage_GetBackgroundColor(FIBITMAP* dib, tagRGBQUAD* color);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe FIBITMAP* FreeImage_AllocateT(FREE_IMAGE_TYPE type, int width, int height, int bpp, uint redMask, uint greenMask, uint blueMask);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe ushort FreeImage_GetTagID(FITAG* tag);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe uint FreeImage_GetTagLength(FITAG* tag);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe uint FreeImage_GetDotsPerMeterY(FIBITMAP* dib);

/// <summary>
/// Pairs with FreeImage_DeInitialise; the argument restricts plugin loading to the local directory
/// when it is nonzero.
/// </summary>
[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern void FreeImage_Initialise(int loadLocalPluginsOnly);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe void FreeImage_SetTransparencyTable(FIBITMAP* dib, byte* table, int count);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe tagRGBQUAD* FreeImage_GetPalette(FIBITMAP* dib);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe int FreeImage_AcquireMemory(FIMEMORY* stream, byte** data, uint* sizeInBytes);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe FIMULTIBITMAP* FreeImage_OpenMultiBitmap(FREE_IMAGE_FORMAT format, sbyte* fileName, int createNew, int readOnly, int keepCacheInMemory, int flags);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe FREE_IMAGE_TYPE FreeImage_GetImageType(FIBITMAP* dib);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe int FreeImage_HasBackgroundColor(FIBITMAP* dib);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe FIBITMAP* FreeImage_ConvertToFloat(FIBITMAP* dib);

/// <summary>
/// The ucrtbase imports use the C calling convention. Blocks from malloc, calloc and realloc belong
/// to the C runtime heap and are returned with free, not with Marshal.FreeHGlobal.
/// </summary>
[DllImport("ucrtbase.dll", SetLastError = true, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe void* malloc(ulong size);

[DllImport("ucrtbase.dll", SetLastError = true, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe void free(void* block);

[DllImport("ucrtbase.dll", SetLastError = true, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe void* realloc(void* block, ulong size);

/// <summary>
/// Used by LogGamma.
/// </summary>
[DllImport("ucrtbase.dll", SetLastError = true, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern double sinh(double x);

[DllImport("ucrtbase.dll", SetLastError = true, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe _iobuf* __acrt_iob_func(uint index);

[DllImport("ucrtbase.dll", SetLastError = true, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe void* calloc(ulong count, ulong size);

/// <summary>
/// Runs C runtime termination and ends the process without returning; FatalError relies on this.
/// </summary>
[DllImport("ucrtbase.dll", SetLastError = true, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void exit(int status);

[DllImport("ucrtbase.dll", SetLastError = true, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern int isdigit(int c);

[DllImport("ucrtbase.dll", SetLastError = true, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern int isspace(int c);

/// <summary>
/// VARIANTs prepared with VariantInit must be released with VariantClear, which frees any string or
/// interface they hold.
/// </summary>
[DllImport("oleaut32.dll", SetLastError = true, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe void VariantInit(tagVARIANT* variant);

[DllImport("oleaut32.dll", SetLastError = true, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe void SysFreeString(char* value);

/// <summary>
/// Copies a null-terminated UTF-16 string into a new BSTR that must be released with SysFreeString;
/// it returns null when the allocation fails.
/// </summary>
[DllImport("oleaut32.dll", SetLastError = true, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe char* SysAllocString(char* value);

[DllImport("oleaut32.dll", SetLastError = true, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe int OleCreatePropertyFrame(HWND__* owner, uint x, uint y, char* caption, uint objectCount, IUnknown** objects, uint pageCount, _GUID* pageIds, uint locale, uint reserved, void* reservedPointer);

/// <summary>
/// Releases COM task-allocator memory; MyDeleteMediaType uses it for media-type structures.
/// </summary>
[DllImport("ole32.dll", SetLastError = true, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe void CoTaskMemFree(void* block);

/// <summary>
/// Returns an HRESULT. On success, instance receives an interface pointer whose reference the
/// caller must release.
/// </summary>
[DllImport("ole32.dll", SetLastError = true, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe int CoCreateInstance(_GUID* classId, IUnknown* outer, uint context, _GUID* interfaceId, void** instance);

[DllImport("oleaut32.dll", SetLastError = true, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe int VariantClear(tagVARIANT* variant);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe void* _getFiberPtrId();

[DllImport("ucrtbase.dll", SetLastError = true, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void _cexit();

/// <summary>
/// Blocks the calling thread for the given number of milliseconds.
/// </summary>
[DllImport("kernel32.dll", SetLastError = true, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void Sleep(uint milliseconds);

[DllImport("ucrtbase.dll", SetLastError = true, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void abort();

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern void __security_init_cookie();

[DllImport("vcruntime140.dll", SetLastError = true, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* pointers);

/// <summary>
/// Marshals a managed string into a new null-terminated ANSI buffer on the global heap. A null
/// string yields a null pointer and allocates nothing.
/// </summary>
internal static unsafe sbyte* StringToAnsiPointer(string s)
{
    if (s == null)
    {
        return (sbyte*) 0;
    }
    IntPtr temp;
    // The buffer comes from the global heap and must be released with Marshal.FreeHGlobal; for
    // "abc" it is 4 bytes, including the terminator. Characters with no equivalent in the ANSI
    // code page are replaced during conversion.
    temp = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(s);
    return (sbyte*) temp.ToPointer();
}


/// <summary>
/// Marshals a managed string into a null-terminated wide-character buffer, returning a null pointer
/// for a null string.
/// </summary>
internal static unsafe char* StringToUnicodePointer(string s)
{
    if (s == null)
    {
        return (char*) 0;
    }
    IntPtr temp;
    // On Windows, the Auto variant produces UTF-16, which fits char* parameters such as
    // FreeImage_SaveU's file name; "abc" takes 8 bytes. Release the buffer with
    // Marshal.FreeHGlobal.
    temp = System.Runtime.InteropServices.Marshal.StringToHGlobalAuto(s);
    return (char*) temp.ToPointer();
}


/// <summary>
/// Compares two doubles with a relative tolerance and returns 1 when they count as equal and 0
/// otherwise. Any comparison with NaN returns 0, because every test involving NaN is false.
/// </summary>
internal static int DoubleEqual(double a, double b)
{
    // The exact-equality check is needed for matching infinities: for those, a - b would be NaN
    // and the tolerance test below would fail.
    if (a == b) {
        return 1;
    }

    double diff = Math.Abs(a - b);
    double absA = Math.Abs(a);
    double absB = Math.Abs(b);
    double largest = absA > absB ? absA : absB;
    double scale = largest;
    // Limiting the divisor to the smallest normal double avoids dividing by zero or by a
    // subnormal. For a = 1e-310 and b = 0, the scale becomes 2.2e-308, the ratio is about 0.0045,
    // and the result is 0.
    if (largest < 2.2250738585072014E-308) {
        scale = 2.2250738585072014E-308;
    }

    // The tolerance of about 2.2e-14 is 100 times double machine epsilon. For 1.0 and 1.0 + 1e-15
    // the ratio is 1e-15, giving 1; for 1.0 and 1.0001 it is about 1e-4, giving 0.
    return ((diff / scale <= 2.220446049250313E-14) ? 1 : 0);
}


/// <summary>
/// Euclidean distance between two points; for (0,0) and (3,4) it returns 5.
/// </summary>
internal static double Distance(
    double x1,
    double y1,
    double x2,
    double y2)
{
    double dx = x2 - x1;
    double dy = y2 - y1;
    return Math.Sqrt(dy * dy + dx * dx);
}


/// <summary>
/// Returns the unsigned angular gap between two angles in radians, always in the range 0 to π.
/// </summary>
internal static double AngleDiff(double a, double b)
{
    a -= b;
    // These loops bring the difference into (-π, π] by adding or subtracting a full turn, one turn
    // per pass. Large differences take several passes, and NaN leaves both loops unchanged.
    while (a <= -3.141592653589793) {
        a += 6.28318530718;
    }

    while (a > 3.141592653589793) {
        a -= 6.28318530718;
    }

    // Takes the magnitude. For a = 3 and b = -3 the difference of 6 wraps to about -0.283, which
    // becomes 0.283.
    if (a < 0.0) {
        a = -a;
    }

    return a;
}


/// <summary>
/// Same normalization as AngleDiff but keeps the sign, so the result lies in (-π, π]. For a = 3 and
/// b = -3 it returns about -0.283, meaning a lies slightly clockwise of b.
/// </summary>
internal static double AngleDiffSigned(double a, double b)
{
    a -= b;
    while (a <= -3.141592653589793) {
        a += 6.28318530718;
    }

    while (a > 3.141592653589793) {
        a -= 6.28318530718;
    }

    return a;
}


/// <summary>
/// Closed-form approximation of the natural log of the gamma function, with a sinh-based correction
/// term. x must be positive, since the formula takes log(x) and divides by x. For x = 1 it gives
/// about 0.0002, against an exact value of 0.
/// </summary>
internal static double LogGamma(double x)
{
    return Math.Log(1.0 / (Math.Pow(x, 6.0) * 810.0) + sinh(1.0 / x) * x) * (x * 0.5) + (Math.Log(x) * (x - 0.5) + 0.918938533204673 - x);
}


/// <summary>
/// FixedAddressValueType keeps each of these statics at one stable address, so native code can keep
/// pointers to them. DomainUnload sets uninitializedFlag to 1 exactly once.
/// </summary>
[FixedAddressValueType]
internal static int uninitializedFlag;

[FixedAddressValueType]
internal static Progress firstProgress;

[FixedAddressValueType]
internal static Progress secondProgress;

/// <summary>
/// DomainUnload does nothing while initializedFlag is 0; ResetInitializedFlag sets it back to 0.
/// </summary>
[FixedAddressValueType]
internal static int initializedFlag;

[FixedAddressValueType]
internal static bool startupFlag;

[FixedAddressValueType]
internal static Progress thirdProgress;

[FixedAddressValueType]
internal static Progress fourthProgress;

/// <summary>
/// Runs LineSegmentDetection at a caller-chosen scale and also requests the region outputs through
/// reg_img, reg_x and reg_y; the number of segments is written to n_out.
/// </summary>
internal static unsafe double* lsd_scale_region(
    int* n_out,
    double* img,
    int X,
    int Y,
    double scale,
    int** reg_img,
    int* reg_x,
    int* reg_y) {
    // All three wrappers pass the same fixed values 0.6, 2.0, 22.5, 0.0, 0.7 and 1024. They differ
    // only in the scale and in whether region outputs are requested.
    return LineSegmentDetection(n_out, img, X, Y, scale, 0.6, 2.0, 22.5, 0.0, 0.7, 1024, reg_img, reg_x, reg_y);
}


/// <summary>
/// Same as lsd_scale_region but passes null for all three region outputs.
/// </summary>
internal static unsafe double* lsd_scale(int* n_out, double* img, int X, int Y, double scale) {
    return LineSegmentDetection(n_out, img, X, Y, scale, 0.6, 2.0, 22.5, 0.0, 0.7, 1024, null, null, null);
}


/// <summary>
/// Uses a fixed scale of 0.8 and requests no region outputs.
/// </summary>
internal static unsafe double* lsd(int* n_out, double* img, int X, int Y) {
    return LineSegmentDetection(n_out, img, X, Y, 0.8, 0.6, 2.0, 22.5, 0.0, 0.7, 1024, null, null, null);
}


/// <summary>
/// Ends the process with exit status 1 through the C runtime exit, so control never returns to the
/// caller.
/// </summary>
internal static unsafe void FatalError(sbyte* msg)
{
    exit(1);
}


/// <summary>
/// Converts IsEqualGUID's nonzero-means-equal int result into a bool.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool GuidEquals(_GUID* guidOne, _GUID* guidOther)
{
    return IsEqualGUID(guidOne, guidOther) != 0;
}


/// <summary>
/// Ignores all arguments and always returns the same negative HRESULT, which COM callers treat as
/// failure.
/// </summary>
internal static unsafe int SampleGrabberSampleCB(WebCamLib.SampleGrabberCB* callback, double SampleTime, IMediaSample* pSample)
{
    return -2147467259;
}


/// <summary>
/// Like the sample callback, it returns the same fixed failure HRESULT and never writes ppvObject.
/// </summary>
internal static unsafe int SampleGrabberQueryInterface(WebCamLib.SampleGrabberCB* callback, _GUID* riid, void** ppvObject)
{
    return -2147467259;
}


/// <summary>
/// Returns its argument unchanged, giving an IUnknown* view of the pointer without any reference
/// counting.
/// </summary>
internal static unsafe IUnknown* AsUnknown(IUnknown* unknown)
{
    return unknown;
}


/// <summary>
/// A null pointer is ignored. Otherwise, MyFreeMediaType runs on the structure while its memory is
/// still valid, and only then is the structure itself returned to the COM task allocator; reversing
/// the order would pass freed memory to MyFreeMediaType.
/// </summary>
internal static unsafe void MyDeleteMediaType(_AMMediaType* pmt)
{
    if (pmt != null) {
        MyFreeMediaType(pmt);
        CoTaskMemFree((void*) pmt);
    }
}


/// <summary>
/// Throws an exception that keeps both the original load failure and the exception raised while
/// cleaning up after it; Cleanup uses it.
/// </summary>
internal static void ThrowNestedModuleLoadException(Exception innerException                  , Exception nestedException)
{
    throw new ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
}


internal static void ThrowModuleLoadException(string errorMessage)
{
    throw new ModuleLoadException(errorMessage);
}


/// <summary>
/// Wraps the stage message and the original exception; InitializeLanguageSupport reads that message
/// from the handle.
/// </summary>
internal static void ThrowModuleLoadException(string errorMessage                    , Exception innerException)
{
    throw new ModuleLoadException(errorMessage, innerException);
}


/// <summary>
/// Adds the handler to the shared ModuleUninitializer, so it runs when the module is unloaded.
/// </summary>
internal static void RegisterModuleUninitializer(EventHandler handler)
{
    ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
}


/// <summary>
/// Returns true only when __scrt_native_dllmain_reason is greater than 1.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static bool __scrt_is_safe_for_managed_code()
{
    return __scrt_native_dllmain_reason > 1;
}


/// <summary>
/// Always returns 0, with the same void* to int signature as UninitializeNative.
/// </summary>
[SecuritySafeCritical]
internal static unsafe int KeepAliveCallback(void* cookie)
{
    GC.KeepAlive(2147483647);
    return 0;
}


/// <summary>
/// True when qx() holds and ky is false, or when qy() holds, le is false and the native startup
/// state is still 0.
/// </summary>
[SecuritySafeCritical]
[return: MarshalAs(UnmanagedType.U1)]
internal static bool NeedsNativeInitialization()
{
    return (qx() && !ky) || (qy() && !le && (int) __scrt_current_native_startup_state == 0);
}


[return: MarshalAs(UnmanagedType.U1)]
internal static bool ReadInitializationFlag()
{
    return kw;
}


/// <summary>
/// These reset methods each set one of the fixed-address flags or Progress fields back to zero, one
/// field per method.
/// </summary>
internal static void ResetInitializedFlag()
{
    initializedFlag = 0;
}


internal static void ResetUninitializedFlag()
{
    uninitializedFlag = 0;
}


internal static void ResetStartupFlag()
{
    startupFlag = false;
}


internal static void ResetThirdProgress()
{
    thirdProgress = 0;
}


internal static void ResetFirstProgress()
{
    firstProgress = 0;
}


internal static void ResetFourthProgress()
{
    fourthProgress = 0;
}


internal static void ResetSecondProgress()
{
    secondProgress = 0;
}


/// <summary>
/// Records this stage's failure text before calling rb(), so a failure handler that reads the
/// handle string reports the default-appdomain stage.
/// </summary>
[SecuritySafeCritical]
internal static unsafe void InitializeDefaultAppDomain(LanguageSupport* languageSupport)
{
    SetHandleString((cw*) languageSupport, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
    rb();
}


/// <summary>
/// Updates the failure text, then registers DomainUnload, so that unload events run the teardown
/// path in DomainUnload.
/// </summary>
[DebuggerStepThrough]
[SecurityCritical]
internal static unsafe void InitializeUninitializer(LanguageSupport* languageSupport)
{
    SetHandleString((cw*) languageSupport, "The C++ module failed to load during registration for the unload events.\n");
    RegisterModuleUninitializer(DomainUnload);
}


[SecurityCritical]
internal static void UninitializeAppDomain()
{
    _app_exit_callback();
}


/// <summary>
/// Teardown callback for the native side. It calls _exit_callback, clears ky and le, and returns 0.
/// </summary>
[SecurityCritical]
internal static unsafe int UninitializeNative(void* cookie)
{
    _exit_callback();
    ky = false;
    // Because lb is cleared right after, _cexit and the reset of the startup state to
    // uninitialized happen at most once, even if this runs again.
    if (lb) {
        _cexit();
        __scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized;
        lb = false;
    }

    le = false;
    return 0;
}


/// <summary>
/// Handles module unload. The Interlocked.Exchange lets only the first caller continue, even when
/// unload events arrive concurrently, and only after initializedFlag has been set.
/// </summary>
[PrePrepareMethod]
[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
[SecurityCritical]
internal static void DomainUnload(
    object sender             ,
    EventArgs e) {
    if (initializedFlag != 0 && Interlocked.Exchange(ref uninitializedFlag, 1) == 0) {
        // isLast is captured before UninitializeAppDomain runs, so rs() is called only by the
        // caller whose decrement brought kz to zero, and only after the appdomain callback has
        // finished.
        bool isLast = Interlocked.Decrement(ref kz) == 0;
        UninitializeAppDomain();
        if (isLast) {
            rs();
        }
    }
}


/// <summary>
/// Undoes the increment made by InitializeLanguageSupport after a failed load, using the same
/// decrement, callback and rs() steps as DomainUnload but without the flag check.
/// </summary>
[SecurityCritical]
[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
[DebuggerStepThrough]
internal static unsafe void Cleanup(LanguageSupport* languageSupport               , Exception innerException)
{
    try {
        bool isLast = Interlocked.Decrement(ref kz) == 0;
        UninitializeAppDomain();
        if (isLast) {
            rs();
        }

        return;
    } catch(global::System.Exception ex) {
        // A failure during cleanup becomes a nested exception that carries both exceptions. In
        // that case, the caller's own ThrowModuleLoadException is never reached.
        ThrowNestedModuleLoadException(innerException, (Exception)ex);
    }
}


/// <summary>
/// Allocates the GCHandle that holds the failure message; call it before any SetHandleString or
/// GetHandleString on the same block.
/// </summary>
[SecurityCritical]
internal static unsafe LanguageSupport* ConstructLanguageSupport(LanguageSupport* languageSupport)
{
    AllocateHandle((cw*) languageSupport);
    return languageSupport;
}


/// <summary>
/// Frees the handle and zeroes the slot; the message must not be read afterwards.
/// </summary>
[SecurityCritical]
internal static unsafe void DestructLanguageSupport(LanguageSupport* languageSupport)
{
    FreeHandle((cw*) languageSupport);
}


/// <summary>
/// Main load sequence. It sets the generic failure text, increments kz, then runs rp. On any
/// exception, it undoes the increment and rethrows with the current stage text.
/// </summary>
[SecurityCritical]
[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
[DebuggerStepThrough]
internal static unsafe void InitializeLanguageSupport(LanguageSupport* languageSupport)
{
    bool counted = false;
    RuntimeHelpers.PrepareConstrainedRegions();
    try {
        SetHandleString((cw*) languageSupport, "The C++ module failed to load.\n");
        RuntimeHelpers.PrepareConstrainedRegions();
        // The increment sits in the finally block of an empty constrained try, so a thread abort
        // cannot occur between incrementing kz and setting counted, and the two always stay in
        // step.
        try {
        } finally {
            Interlocked.Increment(ref kz);
            counted = true;
        }

        // Later stages are expected to overwrite the handle text before they run, which is why the
        // catch block reads the text instead of using a fixed message.
        rp(languageSupport);
        return;
    } catch(global::System.Exception ex) {
        // Cleanup runs only if the increment happened, so kz is never decremented without a
        // matching increment.
        if (counted) {
            Cleanup(languageSupport, (Exception)ex);
        }

        ThrowModuleLoadException(GetHandleString((cw*) languageSupport), (Exception)ex);
    }
}


/// <summary>
/// Reads the 64-bit handle value stored at the start of the block and returns its target as a
/// string. The block must have gone through AllocateHandle and not yet through FreeHandle.
/// </summary>
[SecuritySafeCritical]
internal static unsafe string GetHandleString(cw* root)
{
    // The first eight bytes of the block hold the handle as a long; after FreeHandle they are
    // zero, and converting a zero value back to a GCHandle throws.
    IntPtr pointer = new IntPtr(*(long*) root);
    GCHandle handle = (GCHandle) pointer;
    return ((string) handle.Target);
}


/// <summary>
/// Replaces the handle's target with the new message; the handle value stored in the block stays
/// the same.
/// </summary>
[SecurityCritical]
[DebuggerStepThrough]
internal static unsafe cw* SetHandleString(cw* root              , string t)
{
    IntPtr pointer = new IntPtr(*(long*) root);
    GCHandle handle = (GCHandle) pointer;
    handle.Target = t;
    return root;
}


/// <summary>
/// Frees the GCHandle and writes 0 into the slot, so a stale handle value is not left behind.
/// </summary>
[DebuggerStepThrough]
[SecurityCritical]
internal static unsafe void FreeHandle(cw* root)
{
    IntPtr pointer = new IntPtr(*(long*) root);
    GCHandle handle = (GCHandle) pointer;
    handle.Free();
    *(long*) root = 0L;
}


/// <summary>
/// Allocates a normal GCHandle with a null target and stores its value in the first eight bytes of
/// the block; SetHandleString fills in the message later.
/// </summary>
[DebuggerStepThrough]
[SecuritySafeCritical]
internal static unsafe cw* AllocateHandle(cw* root)
{
    IntPtr value = (IntPtr) GCHandle.Alloc(null);
    *(long*) root = (long) value;
    return root;
}


/// <summary>
/// Returns the stored lock handle as a boxed GCHandle, or null when lockHandle is null.
/// </summary>
[DebuggerStepThrough]
[SecurityCritical]
internal static unsafe ValueType GetLockHandle()
{
    IntPtr pointer;
    if (lockHandle != null) {
        pointer = new IntPtr(lockHandle);
        return GCHandle.FromIntPtr(pointer);
    }

    return null;
}


/// <summary>
/// Clears lockHandle before passing the new object to se.
/// </summary>
[DebuggerStepThrough]
[SecurityCritical]
internal static unsafe void SetLockObject(object value)
{
    lockHandle = null;
    se(value);
}


[return: MarshalAs(UnmanagedType.U1)]
[DebuggerStepThrough]
[SecurityCritical]
internal static bool IsLockValid()
{
    return sf() != null;
}


/// <summary>
/// The first reference, or the first after the lock became invalid, creates a fresh lock object and
/// restarts the count, so the count is 1 after that call.
/// </summary>
[DebuggerStepThrough]
[SecurityCritical]
internal static void AddLockReference()
{
    if (!IsLockValid()) {
        SetLockObject(new object());
        lockReferenceCount = 0;
    }

    lockReferenceCount++;
}


/// <summary>
/// Each call undoes one AddLockReference; sg() runs when the count drops to 0.
/// </summary>
[DebuggerStepThrough]
[SecurityCritical]
internal static void ReleaseLockReference()
{
    lockReferenceCount--;
    if (lockReferenceCount == 0) {
        sg();
    }
}


/// <summary>
/// Both Enter and Exit lock on the object returned by sf(), so calls must be paired on the same
/// thread.
/// </summary>
[DebuggerStepThrough]
[SecurityCritical]
internal static void EnterLock()
{
    Monitor.Enter(sf());
}


[DebuggerStepThrough]
[SecurityCritical]
internal static void ExitLock()
{
    Monitor.Exit(sf());
}


/// <summary>
/// Enters the lock only when it is valid and reports whether it did; TryExitLock mirrors this, so
/// callers exit only after a successful enter.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
[DebuggerStepThrough]
[SecurityCritical]
internal static bool TryEnterLock()
{
    bool flag = false;
    if (IsLockValid()) {
        EnterLock();
        flag = true;
    }

    return flag;
}


[return: MarshalAs(UnmanagedType.U1)]
[DebuggerStepThrough]
[SecurityCritical]
internal static bool TryExitLock()
{
    bool flag = false;
    if (IsLockValid()) {
        ExitLock();
        flag = true;
    }

    return flag;
}


/// <summary>
/// Adds one reference and reports whether the lock is now valid; each success should be balanced by
/// one FinalizeLock.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
[DebuggerStepThrough]
[SecurityCritical]
internal static bool InitializeLock()
{
    AddLockReference();
    return IsLockValid();
}


[DebuggerStepThrough]
[SecurityCritical]
internal static void FinalizeLock()
{
    ReleaseLockReference();
}


/// <summary>
/// Prepares an empty exit list and returns 1, or returns 0 and allocates nothing if the lock cannot
/// be made valid.
/// </summary>
[SecurityCritical]
[DebuggerStepThrough]
internal static unsafe int _initatexit_m()
{
    if (InitializeLock()) {
        // 256 bytes gives 32 slots of 8 bytes, one function pointer each on a 64-bit process,
        // which matches the size of 32 stored in na.
        IntPtr block = Marshal.AllocHGlobal(256);
        // The list start is stored in encoded form, so it must go through DecodePointer before
        // use; nd receives the same encoded value, which marks the list as empty.
        mz = (delegate*<void>*) EncodePointer((void*) block);
        nd = mz;
        na = 32uL;
        return 1;
    }

    return 0;
}


/// <summary>
/// Same setup for the per-appdomain list, but it returns 1 even when the lock cannot be made valid,
/// in which case nothing is allocated and the list fields are left unchanged.
/// </summary>
[DebuggerStepThrough]
[SecurityCritical]
internal static unsafe int _initatexit_app_domain()
{
    if (InitializeLock()) {
        IntPtr block = Marshal.AllocHGlobal(256);
        __onexitbegin_app_domain = (delegate*<void>*) EncodePointer((void*) block);
        __onexitend_app_domain = __onexitbegin_app_domain;
        __exit_list_size_app_domain = 32uL;
    }

    return 1;
}


/// <summary>
/// Returns the handle of the module that defines ThisModule, used to resolve metadata tokens.
/// </summary>
[DebuggerStepThrough]
internal static ModuleHandle GetThisModuleHandle()
{
    return typeof(ThisModule).Module.ModuleHandle;
}


/// <summary>
/// Treats the incoming pointer value as a metadata method token, resolves it in this module and
/// returns the method's native entry point.
/// </summary>
[DebuggerStepThrough]
[SecurityCritical]
internal static unsafe delegate*<void*> ResolveFunctionPointer(delegate*<void*> methodToken)
{
    IntPtr functionPointer;
    ModuleHandle moduleHandle = GetThisModuleHandle();
    // Only the low 32 bits of the pointer value are kept, because metadata tokens are 32-bit.
    RuntimeMethodHandle runtimeMethodHandle = moduleHandle.ResolveMethodHandle((int) (nint) methodToken);
    functionPointer = runtimeMethodHandle.GetFunctionPointer();
    return (delegate*<void*>) functionPointer.ToPointer();
}


/// <summary>
/// End, start and capacity of the per-appdomain exit list; _initatexit_app_domain sets them to the
/// encoded block start, the same value and 32.
/// </summary>
[FixedAddressValueType]
internal static unsafe delegate*<void>* __onexitend_app_domain;

/// <summary>
/// Raw value of the lock's GCHandle, or null; GetLockHandle converts it back and SetLockObject
/// clears it.
/// </summary>
[FixedAddressValueType]
internal static unsafe void* lockHandle;

/// <summary>
/// Number of outstanding lock references; AddLockReference increments it and ReleaseLockReference
/// decrements it.
/// </summary>
[FixedAddressValueType]
internal static int lockReferenceCount;

[FixedAddressValueType]
internal static ulong __exit_list_size_app_domain;

[FixedAddressValueType]
internal static unsafe delegate*<void>* __onexitbegin_app_domain;

/// <summary>
/// Reverses EncodePointer within the same process; it is needed before the exit-list pointers can
/// be dereferenced.
/// </summary>
[DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
[SuppressUnmanagedCodeSecurity]
[SecurityCritical]
public static extern unsafe void* DecodePointer(void* _Ptr);

/// <summary>
/// Encodes a pointer value for the current process; the _initatexit functions store exit-list
/// pointers only in this encoded form.
/// </summary>
[DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
[SuppressUnmanagedCodeSecurity]
[SecurityCritical]
public static extern unsafe void* EncodePointer(void* _Ptr);
}
