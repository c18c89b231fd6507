/*
 * Exposes FreeImage's native imaging functions as static managed methods. Each method casts
 * managed enums to native ones, wraps returned raw pointers in FIBitmap, FIMultiBitmap or FITag
 * handles, and turns native int results into bool. Loading from a byte array copies the bytes into
 * a native buffer and opens a FreeImage memory stream over it. A single-image stream is closed as
 * soon as the image is decoded, while the stream behind a multipage image is kept in static fields
 * until CloseMultiBitmap receives the same handle. ConvertColorDepth chains the library's convert,
 * quantize, dither and threshold calls, unloading its intermediates. The tracked stream state is
 * static and shared by all callers, and Unload and Dispose also change it.
 */
using System;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Security;

namespace CyraNia.Imaging.Wrappers
{
    public partial class FreeImageWrapper  : IDisposable
    {
        /// <summary>
        /// Memory stream opened by LoadMultiBitmapFromMemory, held open while the multipage image
        /// read from it is in use and null when none is tracked. Being static, there is one slot
        /// for the whole process, so a second load replaces the value recorded by the first.
        /// </summary>
        private static unsafe FIMEMORY* memoryMultiBitmap;
        /// <summary>
        /// Stream for a single-image load: LoadFromMemory sets it and nulls it again before
        /// returning, and Unload closes whatever it holds and then nulls it.
        /// </summary>
        private static unsafe FIMEMORY* memoryBitmap;
        /// <summary>
        /// Native copy of the input bytes that memoryMultiBitmap reads from; CloseMultiBitmap
        /// deletes it together with closing the stream.
        /// </summary>
        private static unsafe byte* memoryMultiBitmapBuffer;
        /// <summary>
        /// Multipage handle created from memoryMultiBitmap; CloseMultiBitmap compares against it to
        /// decide whether the tracked stream and buffer belong to the image being closed.
        /// </summary>
        private static unsafe FIMULTIBITMAP* memoryMultiBitmapOwner;
        /// <summary>
        /// The instance carries no state of its own: all fields are static, and only
        /// FreeMultiBitmapMemory and the two Dispose methods are instance methods.
        /// </summary>
        public FreeImageWrapper()
        {
        }

        /// <summary>
        /// Passes the shared multipage stream pointer to delete when one is recorded; the field
        /// keeps its value afterwards.
        /// </summary>
        unsafe void FreeMultiBitmapMemory()
        {
            if (memoryMultiBitmap != null)
            {
                delete((void*)memoryMultiBitmap);
            }
        }
        /// <summary>
        /// Thin pass-throughs to the library's process-wide initialise and deinitialise calls;
        /// nothing here records whether initialisation has happened, so pairing the two is left to
        /// callers.
        /// </summary>
        public static void FreeImageInitialize()
        {
            FreeImage_Initialise(0);
        }
        public static void FreeImageDeInitialize()
        {
            FreeImage_DeInitialise();
        }
        /// <summary>
        /// Returns null when the library gives back no version pointer; otherwise the native
        /// null-terminated ANSI text is copied into a new managed string.
        /// </summary>
        public static unsafe string GetFreeImageVersion()
        {
            sbyte* vval = FreeImage_GetVersion();
            if (vval == null)
            {
                return null;
            }
            return new string(vval);
        }

        /// <summary>
        /// Opens or creates a multipage image on disk from an ANSI copy of the path made by
        /// StringToAnsi.
        /// </summary>
        public static unsafe FIMultiBitmap OpenMultiBitmap(FreeImageFormat fif, string filename, [MarshalAs(UnmanagedType.U1)] bool CreateNew, [MarshalAs(UnmanagedType.U1)] bool ReadOnly, [MarshalAs(UnmanagedType.U1)] bool KeepInMemory, FreeImageSaveFlags flags)
        {
            var bptr = StringToAnsi(filename);
            // The native call takes ints, so each bool becomes 1 or 0 and flags is cast straight
            // to int; the returned handle is wrapped without a null check.
            FIMULTIBITMAP* multi = FreeImage_OpenMultiBitmap((FREE_IMAGE_FORMAT)fif, bptr, ((CreateNew == true) ? 1 : 0), ((ReadOnly == true) ? 1 : 0), ((KeepInMemory == true) ? 1 : 0), (int)flags);
            return new FIMultiBitmap(multi);
        }

        /// <summary>
        /// Loads a multipage image from a byte array. Unlike LoadFromMemory, the stream and its
        /// buffer are not released here because the returned handle stays bound to the stream; they
        /// are recorded in the static fields so CloseMultiBitmap can release them when it closes
        /// this same handle.
        /// </summary>
        public static unsafe FIMultiBitmap LoadMultiBitmapFromMemory(FreeImageFormat fif, byte[] data, FreeImageSaveFlags flags)
        {
            // The managed bytes are copied into native memory of the same length, and the stream
            // is opened over that copy; for example a 10000-byte array gives a 10000-byte buffer
            // and a stream of length 10000.
            byte* blueprint = (byte*)AllocateNative((ulong)data.Length);
            IntPtr copyto = (IntPtr)blueprint;
            Marshal.Copy(data, 0, copyto, data.Length);
            // Overwrites any stream recorded by an earlier call, so only the most recent memory
            // multipage load is reachable through these fields.
            memoryMultiBitmap = FreeImage_OpenMemory(blueprint, (uint)data.Length);
            memoryMultiBitmapBuffer = blueprint;
            FIMULTIBITMAP* multi = FreeImage_LoadMultiBitmapFromMemory((FREE_IMAGE_FORMAT)fif, memoryMultiBitmap, (int)flags);
            // Recording the owner is what lets CloseMultiBitmap recognise this handle later and
            // free the stream and buffer with it.
            memoryMultiBitmapOwner = multi;
            return new FIMultiBitmap(multi);
        }

        /// <summary>
        /// Loads one image from a file path converted by StringToAnsi; the native pointer is
        /// wrapped without a null check, so a failed load still yields an FIBitmap.
        /// </summary>
        public static unsafe FIBitmap Load(FreeImageFormat fif, string filename, FreeImageSaveFlags flags)
        {
            var bptr = StringToAnsi(filename);
            return new FIBitmap(FreeImage_Load((FREE_IMAGE_FORMAT)fif, bptr, (int)flags));
        }
        /// <summary>
        /// Decodes a single image from a byte array through a temporary native copy of the bytes.
        /// </summary>
        public static unsafe FIBitmap LoadFromMemory(FreeImageFormat fif, byte[] data, FreeImageSaveFlags flags)
        {
            byte* blueprint = (byte*)AllocateNative((ulong)data.Length);
            IntPtr copyto = (IntPtr)blueprint;
            Marshal.Copy(data, 0, copyto, data.Length);
            // The bitmap is fully decoded by the load, so the stream and its buffer are released
            // before returning.
            memoryBitmap = FreeImage_OpenMemory(blueprint, (uint)data.Length);
            FIBITMAP* loaded = FreeImage_LoadFromMemory((FREE_IMAGE_FORMAT)fif, memoryBitmap, (int)flags);
            // The stream still refers to blueprint, so it is closed first and the buffer deleted
            // only afterwards.
            FreeImage_CloseMemory(memoryBitmap);
            // Clearing the static field keeps a later Unload from closing this already-closed
            // stream a second time.
            memoryBitmap = null;
            delete((void*)blueprint);
            return new FIBitmap(loaded);
        }
        /// <summary>
        /// Creates a blank image of the given FreeImage type; the mask arguments pass through
        /// unchanged, and GetFormatParameters produces matching bpp and mask values from a
        /// PixelFormat.
        /// </summary>
        public static unsafe FIBitmap AllocateT(FreeImageType type, int width, int height, int bpp, uint red_mask, uint green_mask, uint blue_mask)
        {
            return new FIBitmap(FreeImage_AllocateT((FREE_IMAGE_TYPE)type, width, height, bpp, red_mask, green_mask, blue_mask));
        }
        /// <summary>
        /// Same as AllocateT but for the standard bitmap type, with no type argument.
        /// </summary>
        public static unsafe FIBitmap Allocate(int width, int height, int bpp, uint red_mask, uint green_mask, uint blue_mask)
        {
            return new FIBitmap(FreeImage_Allocate(width, height, bpp, red_mask, green_mask, blue_mask));
        }
        /// <summary>
        /// AppendPage and InsertPage pass both native handles straight through; page is an index
        /// that is not range-checked here.
        /// </summary>
        public static unsafe void AppendPage(FIMultiBitmap multidata, FIBitmap data)
        {
            FreeImage_AppendPage(multidata.ToPointer(), data.ToPointer());
        }
        public static unsafe void InsertPage(FIMultiBitmap multidata, int page, FIBitmap data)
        {
            FreeImage_InsertPage(multidata.ToPointer(), page, data.ToPointer());
        }
        /// <summary>
        /// Reports the native move result as true for nonzero and false for zero.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool MovePage(FIMultiBitmap multidata, int target, int source)
        {
            return ((FreeImage_MovePage(multidata.ToPointer(), target, source) == 0) ? false : true);
        }
        public static unsafe void DeletePage(FIMultiBitmap data, int page)
        {
            FreeImage_DeletePage(data.ToPointer(), page);
        }
        public static unsafe int GetPageCount(FIMultiBitmap data)
        {
            return FreeImage_GetPageCount(data.ToPointer());
        }
        /// <summary>
        /// Works on the handle it is given and creates no new FIBitmap; the native int result
        /// becomes the bool.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool Invert(FIBitmap data)
        {
            return ((FreeImage_Invert(data.ToPointer()) == 0) ? false : true);
        }
        /// <summary>
        /// Wraps the new native image the library returns; the source stays loaded and needs its
        /// own Unload.
        /// </summary>
        public static unsafe FIBitmap Rescale(FIBitmap data, int width, int height, FreeImageFilter filter)
        {
            return new FIBitmap(FreeImage_Rescale(data.ToPointer(), width, height, (FREE_IMAGE_FILTER)filter));
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool IsTransparent(FIBitmap dib) => (FreeImage_IsTransparent((FIBITMAP*)dib.ToPointer()) != 0);
        /// <summary>
        /// Native unsigned counts and sizes are cast to int, so values above int.MaxValue would
        /// turn negative.
        /// </summary>
        public static unsafe int GetTransparencyCount(FIBitmap dib)
        {
            return (int)FreeImage_GetTransparencyCount((FIBITMAP*)dib.ToPointer());
        }
        public static unsafe int GetHeight(FIBitmap dib)
        {
            return (int)FreeImage_GetHeight((FIBITMAP*)dib.ToPointer());
        }
        public static unsafe int GetWidth(FIBitmap dib)
        {
            return (int)FreeImage_GetWidth((FIBITMAP*)dib.ToPointer());
        }
        public static unsafe int GetPitch(FIBitmap dib)
        {
            return (int)FreeImage_GetPitch((FIBITMAP*)dib.ToPointer());
        }
        public static unsafe int GetDotsPerMeterX(FIBitmap dib)
        {
            return (int)FreeImage_GetDotsPerMeterX((FIBITMAP*)dib.ToPointer());
        }
        public static unsafe int GetDotsPerMeterY(FIBitmap dib)
        {
            return (int)FreeImage_GetDotsPerMeterY((FIBITMAP*)dib.ToPointer());
        }
        /// <summary>
        /// Converts dots per metre to dots per inch: multiplying by 0.0254 metres per inch and
        /// adding 0.5 before the int cast rounds to nearest. For example 3780 gives 96.012 + 0.5 =
        /// 96.512, which truncates to 96, and 2835 gives 72.009 + 0.5, which truncates to 72.
        /// </summary>
        public static unsafe int GetResolutionX(FIBitmap dib)
        {
            return (int)(FreeImage_GetDotsPerMeterX((FIBITMAP*)dib.ToPointer()) * 0.0254 + 0.5);
        }
        /// <summary>
        /// Same rounding as GetResolutionX, applied to the vertical axis.
        /// </summary>
        public static unsafe int GetResolutionY(FIBitmap dib)
        {
            return (int)(FreeImage_GetDotsPerMeterY((FIBITMAP*)dib.ToPointer()) * 0.0254 + 0.5);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool GetFormatParameters(PixelFormat format, [Out] FreeImageType type, out uint bpp, out uint red_mask, out uint green_mask, out uint blue_mask)
        {
            // Every out value starts at zero so all paths assign them, as out parameters require,
            // and an unmatched format comes back as false with zeros.
            bool result = false;
            bpp = 0u;
            red_mask = 0u;
            green_mask = 0u;
            blue_mask = 0u;
            switch (format)
            {
                case PixelFormat.Format1bppIndexed:
                    bpp = 1u;
                    result = true;
                    break;
                case PixelFormat.Format4bppIndexed:
                    bpp = 4u;
                    result = true;
                    break;
                case PixelFormat.Format8bppIndexed:
                    bpp = 8u;
                    result = true;
                    break;
                case PixelFormat.Format16bppGrayScale:
                    bpp = 16u;
                    result = true;
                    break;
                // The 555 layout uses 31744 = 0x7C00 for red (bits 10-14), 992 = 0x03E0 for green
                // (bits 5-9) and 31 = 0x001F for blue (bits 0-4); the 1555 alpha bit gets no mask.
                case PixelFormat.Format16bppRgb555:
                case PixelFormat.Format16bppArgb1555:
                    bpp = 16u;
                    red_mask = 31744u;
                    green_mask = 992u;
                    blue_mask = 31u;
                    result = true;
                    break;
                // The 565 layout uses 63488 = 0xF800 for red (bits 11-15), 2016 = 0x07E0 for green
                // (bits 5-10) and 31 = 0x001F for blue.
                case PixelFormat.Format16bppRgb565:
                    bpp = 16u;
                    red_mask = 63488u;
                    green_mask = 2016u;
                    blue_mask = 31u;
                    result = true;
                    break;
                // One byte per channel with red highest: 16711680 = 0xFF0000, 65280 = 0x00FF00,
                // 255 = 0x0000FF.
                case PixelFormat.Format24bppRgb:
                    bpp = 24u;
                    red_mask = 16711680u;
                    green_mask = 65280u;
                    blue_mask = 255u;
                    result = true;
                    break;
                // All three 32-bit formats get the same colour masks and no alpha mask, so
                // premultiplied and plain alpha give identical results here.
                case PixelFormat.Format32bppRgb:
                case PixelFormat.Format32bppArgb:
                case PixelFormat.Format32bppPArgb:
                    bpp = 32u;
                    red_mask = 16711680u;
                    green_mask = 65280u;
                    blue_mask = 255u;
                    result = true;
                    break;
                case PixelFormat.Format48bppRgb:
                    bpp = 48u;
                    result = true;
                    break;
                case PixelFormat.Format64bppArgb:
                case PixelFormat.Format64bppPArgb:
                    bpp = 64u;
                    result = true;
                    break;
            }
            return result;
        }
        /// <summary>
        /// Passes res to the library unchanged, with no unit conversion.
        /// </summary>
        public static unsafe void SetDotsPerMeterX(FIBitmap dib, uint res)
        {
            FreeImage_SetDotsPerMeterX(dib.ToPointer(), res);
        }
        public static unsafe void SetDotsPerMeterY(FIBitmap dib, uint res)
        {
            FreeImage_SetDotsPerMeterY(dib.ToPointer(), res);
        }
        /// <summary>
        /// Converts dots per inch to dots per metre: res / 0.0254 is computed in double, 0.5 is
        /// added, and the result is truncated to uint. For example 96 gives 3779.53 + 0.5, which
        /// becomes 3780, and 300 gives 11811.02 + 0.5, which becomes 11811. So 3780 survives a
        /// round trip through GetResolutionX and back.
        /// </summary>
        public static unsafe void SetResolutionX(FIBitmap dib, uint res)
        {
            FreeImage_SetDotsPerMeterX(dib.ToPointer(), (uint)(res / 0.0254 + 0.5));
        }
        /// <summary>
        /// Same rounding as SetResolutionX, applied to the vertical axis.
        /// </summary>
        public static unsafe void SetResolutionY(FIBitmap dib, uint res)
        {
            FreeImage_SetDotsPerMeterY(dib.ToPointer(), (uint)(res / 0.0254 + 0.5));
        }
        /// <summary>
        /// Detects the format from the named file's content. The native enum is cast straight to
        /// FreeImageFormat, as everywhere else here, so both enums must keep identical numeric
        /// values.
        /// </summary>
        public static unsafe FreeImageFormat GetFileType(string filename)
        {
            var bptr = StringToAnsi(filename);
            FREE_IMAGE_FORMAT result = FreeImage_GetFileType(bptr, 0);
            return (FreeImageFormat)result;
        }
        /// <summary>
        /// Format detection from bytes uses its own local stream and buffer, both released before
        /// returning, so the static fields are not touched; the stream is closed before its buffer
        /// is deleted.
        /// </summary>
        public static unsafe FreeImageFormat GetFileTypeFromMemory(byte[] data)
        {
            byte* blueprint = (byte*)AllocateNative((ulong)data.Length);
            FIMEMORY* hmem;
            IntPtr copyto = (IntPtr)blueprint;
            Marshal.Copy(data, 0, copyto, data.Length);
            hmem = FreeImage_OpenMemory(blueprint, (uint)data.Length);
            FREE_IMAGE_FORMAT result = FreeImage_GetFileTypeFromMemory(hmem, data.Length);
            FreeImage_CloseMemory(hmem);
            delete((void*)blueprint);
            return (FreeImageFormat)result;
        }
        public static unsafe FreeImageType GetImageType(FIBitmap data)
        {
            return (FreeImageType)FreeImage_GetImageType(data.ToPointer());
        }
        public static unsafe uint GetBPP(FIBitmap data)
        {
            return FreeImage_GetBPP(data.ToPointer());
        }
        public static unsafe uint GetRedMask(FIBitmap data)
        {
            return FreeImage_GetRedMask(data.ToPointer());
        }
        public static unsafe uint GetGreenMask(FIBitmap data)
        {
            return FreeImage_GetGreenMask(data.ToPointer());
        }
        public static unsafe uint GetBlueMask(FIBitmap data)
        {
            return FreeImage_GetBlueMask(data.ToPointer());
        }
        public static unsafe FreeImageColorType GetColorType(FIBitmap data)
        {
            return (FreeImageColorType)FreeImage_GetColorType(data.ToPointer());
        }
        /// <summary>
        /// Maps a FreeImage bitmap back to a PixelFormat. Only the standard bitmap type is handled;
        /// any other image type, depth or mask layout leaves PixelFormat.Undefined.
        /// </summary>
        public unsafe static PixelFormat GetPixelFormat(FIBitmap data)
        {
        PixelFormat pixelFormat = PixelFormat.Undefined;
            if (FreeImage_GetImageType(data.ToPointer()) == FREE_IMAGE_TYPE.FIT_BITMAP)
            {
                // Switching on bpp - 1 makes the cases 0, 3, 7, 15, 23 and 31 stand for 1, 4, 8,
                // 16, 24 and 32 bits; a bpp of 0 wraps to uint.MaxValue and falls to default.
                switch (FreeImage_GetBPP(data.ToPointer()) - 1u)
                {
                    case 0u:
                    {
                        pixelFormat = PixelFormat.Format1bppIndexed;
                        break;
                    }
                    case 3u:
                    {
                        pixelFormat = PixelFormat.Format4bppIndexed;
                        break;
                    }
                    case 7u:
                    {
                        pixelFormat = PixelFormat.Format8bppIndexed;
                        break;
                    }

                    // 16-bit needs the masks: blue 0x1F is common to both layouts, green 0x07E0
                    // with red 0xF800 selects 565, and green 0x03E0 with red 0x7C00 selects 555.
                    // Any other 16-bit mask set stays Undefined.
                    case 15u:
                    {
                        if (FreeImage_GetBlueMask(data.ToPointer()) == 31 && FreeImage_GetGreenMask(data.ToPointer()) == 2016)
                        {
                            pixelFormat = ((FreeImage_GetRedMask(data.ToPointer()) != 63488) ? pixelFormat : PixelFormat.Format16bppRgb565);
                        }
                        if (FreeImage_GetBlueMask(data.ToPointer()) == 31 && FreeImage_GetGreenMask(data.ToPointer()) == 992 && FreeImage_GetRedMask(data.ToPointer()) == 31744)
                        {
                            pixelFormat = PixelFormat.Format16bppRgb555;
                        }

                        break;
                    }
                    case 23u:
                    {
                        pixelFormat = PixelFormat.Format24bppRgb;
                        break;
                    }
                    // Every 32-bit standard bitmap maps to Format32bppArgb without checking masks
                    // or whether the image actually carries alpha.
                    case 31u:
                    {
                        pixelFormat = PixelFormat.Format32bppArgb;
                        break;
                    }

                    default:
                        break;
                }
            }
            return pixelFormat;
        }
        /// <summary>
        /// Returns null when the image reports zero colours used, meaning it has no palette;
        /// otherwise the native palette pointer and its entry count go to Palette.
        /// </summary>
        public static unsafe Palette GetPalette(FIBitmap data)
        {
            uint colorsused;
            FIBITMAP* bitmap = data.ToPointer();

            colorsused = FreeImage_GetColorsUsed(bitmap);
            if (colorsused == 0)
            {
                return null;
            }
            else
            {
                return new Palette(FreeImage_GetPalette(bitmap), colorsused);
            }
        }

        /// <summary>
        /// Writes pal into the image's palette only when the image has one and pal has exactly as
        /// many entries as it uses; otherwise nothing happens and no error is raised. For example,
        /// an 8-bit image using 256 colours accepts only a 256-entry Palette.
        /// </summary>
        public static unsafe void SetPalette(FIBitmap data, Palette pal)
        {
            uint colorsused;
            FIBITMAP* bitmap = data.ToPointer();

            colorsused = FreeImage_GetColorsUsed(bitmap);
            if (colorsused != 0 && (int)colorsused == pal.data.Length)
            {
                tagRGBQUAD* tagpal = FreeImage_GetPalette(bitmap);
                
                pal.ToRGBQUAD(tagpal);
            }
        }
        /// <summary>
        /// All table.Length bytes are copied into native memory, while count alone tells the
        /// library how many entries to take.
        /// </summary>
        public static unsafe void SetTransparencyTable(FIBitmap data, byte[] table, int count)
        {
            byte* blueprint = (byte*)AllocateNative((ulong)table.Length);
            FIBITMAP* bitmap = data.ToPointer();

            IntPtr copyto = (IntPtr)blueprint;
            Marshal.Copy(table, 0, copyto, table.Length);
            FreeImage_SetTransparencyTable(bitmap, blueprint, count);
        }
        /// <summary>
        /// Each ConvertTo wrapper returns a new image and leaves the source loaded, so callers
        /// unload both.
        /// </summary>
        public static unsafe FIBitmap ConvertTo4Bits(FIBitmap dib)
        {
            return new FIBitmap(FreeImage_ConvertTo4Bits(dib.ToPointer()));
        }
        public static unsafe FIBitmap ConvertTo8Bits(FIBitmap dib)
        {
            return new FIBitmap(FreeImage_ConvertTo8Bits(dib.ToPointer()));
        }
        public static unsafe FIBitmap ConvertToGreyscale(FIBitmap dib)
        {
            return new FIBitmap(FreeImage_ConvertToGreyscale(dib.ToPointer()));
        }
        public static unsafe FIBitmap ConvertTo16Bits555(FIBitmap dib)
        {
            return new FIBitmap(FreeImage_ConvertTo16Bits555(dib.ToPointer()));
        }
        public static unsafe FIBitmap ConvertTo16Bits565(FIBitmap dib)
        {
            return new FIBitmap(FreeImage_ConvertTo16Bits565(dib.ToPointer()));
        }
        public static unsafe FIBitmap ConvertTo24Bits(FIBitmap dib)
        {
            return new FIBitmap(FreeImage_ConvertTo24Bits(dib.ToPointer()));
        }
        public static unsafe FIBitmap ConvertTo32Bits(FIBitmap dib)
        {
            return new FIBitmap(FreeImage_ConvertTo32Bits(dib.ToPointer()));
        }
        /// <summary>
        /// Converts dib to the depth picked by the low byte of conversion. Bit 0x400 marks a
        /// greyscale destination and bit 0x800 sets the flag named quantize. dib itself is returned
        /// when nothing needed converting or the image is not the standard bitmap type. Otherwise a
        /// new image is returned and, if unloadSource is true, dib is unloaded. Intermediate images
        /// are unloaded before returning.
        /// </summary>
        public static unsafe FIBitmap ConvertColorDepth(FIBitmap dib, FreeImageColorDepth conversion, ushort threshold, FreeImageDither ditherMethod, FreeImageQuantize quantizationMethod, [MarshalAs(UnmanagedType.U1)] bool unloadSource)
        {
            // Rejects a wrapper that holds no native image before any native call receives its
            // pointer.
            if (dib.data == null)
            {
                throw new ArgumentNullException("dib");
            }
            FIBitmap result = null;
            // tempimg starts as an empty wrapper and is reassigned to a real intermediate before
            // each Unload(tempimg).
            FIBitmap tempimg = new FIBitmap();
            bool quantize;
            uint bpp;
            bool DestGreyScale;
            bool SrcGreyScale;
            Palette ReservePalette = new Palette();
            bpp = FreeImage_GetBPP(dib.ToPointer());
            // For example, a value whose low byte selects EIGHT_BPP and which has 0x800 set gives
            // quantize = true, so an image not already at 8 bpp goes straight through
            // FreeImage_ConvertToGreyscale.
            DestGreyScale = ((int)conversion & 0x400) > 0;
            quantize = ((int)conversion & 0x800) > 0;
            if (FreeImage_GetImageType(dib.ToPointer()) == FREE_IMAGE_TYPE.FIT_BITMAP)
            {
                // Masking with 0xFF removes the 0x400 and 0x800 flag bits so the switch sees only
                // the depth selector.
                switch ((FreeImageColorDepth)((int)conversion & 0xFF))
                {
                    // For a 1-bit target, without the quantize flag the image is widened to 24
                    // bits and quantized to 2 palette entries, and with it the library's dither is
                    // used instead.
                    case FreeImageColorDepth.BW1:
                        if (bpp != 1)
                        {
                            if (!quantize)
                            {
                                tempimg = new FIBitmap(FreeImage_ConvertTo24Bits(dib.ToPointer()));
                                result = ColorQuantizeEx(tempimg, quantizationMethod, 2, ReservePalette, 1);
                                Unload(tempimg);
                            }
                            else
                            {
                                result = new FIBitmap(FreeImage_Dither(dib.ToPointer(), (FREE_IMAGE_DITHER)ditherMethod));
                            }
                        }
                        else
                        {
                            SrcGreyScale = IsGreyscaleImage(dib);
                            // This rule recurs for the BW, 4-bit and 8-bit targets. An image
                            // already at the target depth is reprocessed only when quantize is set
                            // and its palette is not grey, or when greyscale output is asked for
                            // and it already is grey. In every other case result stays null and
                            // dib is returned unchanged.
                            if ((quantize && !SrcGreyScale) || (DestGreyScale && SrcGreyScale))
                            {
                                result = new FIBitmap(FreeImage_Dither(dib.ToPointer(), (FREE_IMAGE_DITHER)ditherMethod));
                            }
                        }
                        break;

                    // quantize selects a plain threshold; without it the same 2-entry quantize
                    // path as BW1 runs. threshold is cast to byte, so only its low byte counts:
                    // 300 becomes 44.
                    case FreeImageColorDepth.BW:
                        if (bpp != 1)
                        {
                            if ((quantize))
                            {
                                result = new FIBitmap(FreeImage_Threshold(dib.ToPointer(), (byte)threshold));
                            }
                            else
                            {
                                tempimg = new FIBitmap(FreeImage_ConvertTo24Bits(dib.ToPointer()));
                                result = ColorQuantizeEx(tempimg, quantizationMethod, 2, ReservePalette, 1);
                                Unload(tempimg);
                            }

                        }
                        else
                        {
                            SrcGreyScale = IsGreyscaleImage(dib);
                            if ((quantize && !SrcGreyScale) || (DestGreyScale && SrcGreyScale))
                            {
                                result = new FIBitmap(FreeImage_Threshold(dib.ToPointer(), (byte)threshold));
                            }
                        }
                        break;

                    // 4-bit output goes greyscale and then 4-bit when quantize is set or the
                    // source is a 1-bit palettised image; any other source is widened to 24 bits
                    // and quantized to 16 entries.
                    case FreeImageColorDepth.FOUR_BPP:
                        if (bpp != 4)
                        {
                            if ((quantize))
                            {
                                tempimg = new FIBitmap(FreeImage_ConvertToGreyscale(dib.ToPointer()));
                                result = new FIBitmap(FreeImage_ConvertTo4Bits(tempimg.ToPointer()));
                                Unload(tempimg);
                            }
                            else
                            {
                                if ((bpp == 1) && (FreeImage_GetColorType(dib.ToPointer()) == FREE_IMAGE_COLOR_TYPE.FIC_PALETTE))
                                {
                                    tempimg = new FIBitmap(FreeImage_ConvertToGreyscale(dib.ToPointer()));
                                    result = new FIBitmap(FreeImage_ConvertTo4Bits(tempimg.ToPointer()));
                                    Unload(tempimg);
                                }
                                else
                                {
                                    tempimg = new FIBitmap(FreeImage_ConvertTo24Bits(dib.ToPointer()));
                                    result = ColorQuantizeEx(tempimg, quantizationMethod, 16, ReservePalette, 4);
                                    Unload(tempimg);
                                }
                            }
                        }
                        else
                        {
                            SrcGreyScale = IsGreyscaleImage(dib);
                            if ((quantize && !SrcGreyScale) || (DestGreyScale && SrcGreyScale))
                            {
                                tempimg = new FIBitmap(FreeImage_ConvertToGreyscale(dib.ToPointer()));
                                result = new FIBitmap(FreeImage_ConvertTo4Bits(tempimg.ToPointer()));
                                Unload(tempimg);
                            }
                        }
                        break;

                    // With quantize, an 8-bit greyscale image comes directly from
                    // ConvertToGreyscale; without it, a 24-bit copy is reduced by ColorQuantize
                    // using the caller's method.
                    case FreeImageColorDepth.EIGHT_BPP:
                        if (bpp != 8)
                        {
                            if ((quantize))
                            {
                                result = new FIBitmap(FreeImage_ConvertToGreyscale(dib.ToPointer()));
                            }
                            else
                            {
                                tempimg = new FIBitmap(FreeImage_ConvertTo24Bits(dib.ToPointer()));
                                result = new FIBitmap(FreeImage_ColorQuantize(tempimg.ToPointer(), (FREE_IMAGE_QUANTIZE)quantizationMethod));
                                Unload(tempimg);
                            }
                        }
                        else
                        {
                            SrcGreyScale = IsGreyscaleImage(dib);
                            if ((quantize && !SrcGreyScale) || (DestGreyScale && SrcGreyScale))
                            {
                                result = new FIBitmap(FreeImage_ConvertToGreyscale(dib.ToPointer()));
                            }
                        }
                        break;

                    // With quantize the image passes through greyscale first. Without it,
                    // conversion happens only if the depth or any of the three masks differs from
                    // the 555 layout, so an image already in that form is returned as is.
                    case FreeImageColorDepth.SIXTEEN_BPP_XRGB1555:
                        if (quantize)
                        {
                            tempimg = new FIBitmap(FreeImage_ConvertToGreyscale(dib.ToPointer()));
                            result = new FIBitmap(FreeImage_ConvertTo16Bits555(tempimg.ToPointer()));
                            Unload(tempimg);
                        }
                        else
                        {
                            if (bpp != 16 || FreeImage_GetRedMask(dib.ToPointer()) != 31744u || FreeImage_GetGreenMask(dib.ToPointer()) != 992u || FreeImage_GetBlueMask(dib.ToPointer()) != 31u)
                            {
                                result = new FIBitmap(FreeImage_ConvertTo16Bits555(dib.ToPointer()));
                            }
                        }
                        break;

                    // Same test as the 555 case, against the 565 masks 0xF800, 0x07E0 and 0x1F.
                    case FreeImageColorDepth.SIXTEEN_BPP_RGB565:
                        if (quantize)
                        {
                            tempimg = new FIBitmap(FreeImage_ConvertToGreyscale(dib.ToPointer()));
                            result = new FIBitmap(FreeImage_ConvertTo16Bits565(tempimg.ToPointer()));
                            Unload(tempimg);
                        }
                        else
                        {
                            if (bpp != 16 || FreeImage_GetRedMask(dib.ToPointer()) != 63488u || FreeImage_GetGreenMask(dib.ToPointer()) != 2016u || FreeImage_GetBlueMask(dib.ToPointer()) != 31u)
                            {
                                result = new FIBitmap(FreeImage_ConvertTo16Bits565(dib.ToPointer()));
                            }
                        }
                        break;

                    // For 24 and 32 bits, quantize routes through greyscale; otherwise conversion
                    // happens only when bpp differs, and masks are not compared.
                    case FreeImageColorDepth.TWENTYFOUR_BPP:
                        if (quantize)
                        {
                            tempimg = new FIBitmap(FreeImage_ConvertToGreyscale(dib.ToPointer()));
                            result = new FIBitmap(FreeImage_ConvertTo24Bits(tempimg.ToPointer()));
                            Unload(tempimg);
                        }
                        else
                        {
                            if (bpp != 24)
                            {
                                result = new FIBitmap(FreeImage_ConvertTo24Bits(dib.ToPointer()));
                            }
                        }
                        break;

                    case FreeImageColorDepth.THIRTYTWO_BPP:
                        if (quantize)
                        {
                            tempimg = new FIBitmap(FreeImage_ConvertToGreyscale(dib.ToPointer()));
                            result = new FIBitmap(FreeImage_ConvertTo32Bits(tempimg.ToPointer()));
                            Unload(tempimg);
                        }
                        else
                        {
                            if (bpp != 32)
                            {
                                result = new FIBitmap(FreeImage_ConvertTo32Bits(dib.ToPointer()));
                            }
                        }
                        break;
                }
            }

            // A null result means no branch converted anything, so dib is returned itself and is
            // not unloaded even with unloadSource set, leaving the caller's handle valid.
            if (result == null)
            {
                return dib;
            }
            // After this Unload the caller must keep only the returned image. Unload also closes
            // and clears the shared single-image stream field.
            if ((unloadSource))
            {
                Unload(dib);
            }
            return result;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool HasBackgroundColor(FIBitmap dib) => (FreeImage_HasBackgroundColor((FIBITMAP*)dib.ToPointer()) == 0) ? false : true;
        /// <summary>
        /// rgb supplies the native RGBQUAD pointer that the library call uses; the int result
        /// becomes the bool.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool GetBackgroundColor(FIBitmap dib, RgbQuad rgb)
        {
            tagRGBQUAD* bcolor = rgb.ToPointer();
            return (FreeImage_GetBackgroundColor(dib.ToPointer(), bcolor) == 0) ? false : true;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool SetBackgroundColor(FIBitmap dib, RgbQuad rgb)
        {
            tagRGBQUAD* bcolor = rgb.ToPointer();
            return (FreeImage_SetBackgroundColor(dib.ToPointer(), (tagRGBQUAD*)bcolor) == 0) ? false : true;
        }
        /// <summary>
        /// Threshold, Dither and ColorQuantize each return a new image and leave dib loaded.
        /// </summary>
        public static unsafe FIBitmap Threshold(FIBitmap dib, byte t)
        {
            return new FIBitmap(FreeImage_Threshold(dib.ToPointer(), t));
        }
        public static unsafe FIBitmap Dither(FIBitmap dib, FreeImageDither algorithm)
        {
            return new FIBitmap(FreeImage_Dither(dib.ToPointer(), (FREE_IMAGE_DITHER)algorithm));
        }
        public static unsafe FIBitmap ColorQuantize(FIBitmap dib, FreeImageQuantize quantize)
        {
            return new FIBitmap(FreeImage_ColorQuantize(dib.ToPointer(), (FREE_IMAGE_QUANTIZE)quantize));
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool IsGreyscaleImage(FIBitmap dib)
        {
            if (dib == null)
            {
                throw new ArgumentNullException("dib");
            }
            bool result = true;
            uint bpp = FreeImage_GetBPP(dib.ToPointer());
            if (bpp != 1u && bpp != 4u && bpp != 8u)
            {
                result = false;
            }
            else
            {
                Palette palette = GetPalette(dib);
                // Stops at the first non-grey entry: (40,40,40) keeps the result true while
                // (40,40,41) makes it false. A palette that is all grey leaves the initial true.
                for (int i = 0; i < (palette != null ? palette.data : null).Length; i++)
                {
                    RgbQuad quad = palette.data[i];
                    byte red = quad.rgbRed;
                    if (red != quad.rgbGreen || red != quad.rgbBlue)
                    {
                        result = false;
                        break;
                    }
                }
            }
            return result;
        }
        public static unsafe uint GetColorsUsed(FIBitmap dib)
        {
            return FreeImage_GetColorsUsed(dib.ToPointer());
        }
        /// <summary>
        /// PaletteSize and ReserveSize pass through unchanged, with the reserve palette converted
        /// to its RGBQUAD form for the native call.
        /// </summary>
        public static unsafe FIBitmap ColorQuantizeEx(FIBitmap dib, FreeImageQuantize quantize, int PaletteSize, int ReserveSize, Palette ReservePalette)
        {
            return new FIBitmap(FreeImage_ColorQuantizeEx(dib.ToPointer(), (FREE_IMAGE_QUANTIZE)quantize, PaletteSize, ReserveSize, ReservePalette.ToRGBQUAD()));
        }
        public static unsafe void FindCloseMetadata(FIMetadata mdhandle)
        {
            FreeImage_FindCloseMetadata(mdhandle.ToPointer());
        }
        /// <summary>
        /// The tag getters pass the native handle straight through and cast the result to the
        /// managed type.
        /// </summary>
        public static unsafe ulong GetTagLength(FITag tag)
        {
            return FreeImage_GetTagLength(tag.ToPointer());
        }
        public static unsafe ulong GetTagID(FITag tag)
        {
            return FreeImage_GetTagID(tag.ToPointer());
        }
        public static unsafe FreeImageMDType GetTagType(FITag tag)
        {
            return (FreeImageMDType)FreeImage_GetTagType(tag.ToPointer());
        }

        /// <summary>
        /// Every FreeImageMDModel value, computed once when the class is first used, so callers can
        /// loop over all metadata models.
        /// </summary>
        public static Array FreeImageMDModels = Enum.GetValues(typeof(FreeImageMDModel));
        public static unsafe FITag CreateTag()
        {
            return new FITag(FreeImage_CreateTag());
        }


        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool SetTagValue(FITag tag, byte[] value)
        {
            byte* blueprint = (byte*)AllocateNative((ulong)value.Length);
            byte result;
            IntPtr copyto = (IntPtr)blueprint;
            Marshal.Copy(value, 0, copyto, value.Length);
            result = ((FreeImage_SetTagValue(tag.ToPointer(), blueprint) == 0) ? ((byte)0) : ((byte)1));
            return result != 0;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool SetTagLength(FITag tag, uint length)
        {
            return (FreeImage_SetTagLength(tag.ToPointer(), length) == 0) ? false : true;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool SetTagID(FITag tag, ushort id)
        {
            return (FreeImage_SetTagID(tag.ToPointer(), id) == 0) ? false : true;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool SetTagType(FITag tag, FreeImageMDType type)
        {
            return (FreeImage_SetTagType(tag.ToPointer(), (FREE_IMAGE_MDTYPE)type) == 0) ? false : true;
        }
        /// <summary>
        /// The key is converted to ANSI before attaching tag to dib under the given model; the
        /// native int result becomes the bool.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool SetMetadata(FreeImageMDModel model, FIBitmap dib, string key, FITag tag)
        {
            var bptr = StringToAnsi(key);
            byte result = (FreeImage_SetMetadata((FREE_IMAGE_MDMODEL)model, dib.ToPointer(), bptr, tag.ToPointer()) == 0) ? ((byte)0) : ((byte)1);
            return result != 0;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool CloneMetadata(FIBitmap dst, FIBitmap src)
        {
            byte result = (FreeImage_CloneMetadata(dst.ToPointer(), src.ToPointer()) == 0) ? ((byte)0) : ((byte)1);
            return result != 0;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool FIFSupportsReading(FreeImageFormat fif) => (FreeImage_FIFSupportsReading((FREE_IMAGE_FORMAT)fif) == 0) ? false : true;

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool FIFSupportsWriting(FreeImageFormat fif) => (FreeImage_FIFSupportsWriting((FREE_IMAGE_FORMAT)fif) == 0) ? false : true;
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool FIFSupportsExportType(FreeImageFormat fif, FreeImageType type) => (FreeImage_FIFSupportsExportType((FREE_IMAGE_FORMAT)fif, (FREE_IMAGE_TYPE)type) == 0) ? false : true;

        /// <summary>
        /// Each type conversion returns a new image and leaves src loaded.
        /// </summary>
        public static unsafe FIBitmap ConvertToFloat(FIBitmap src)
        {
            return new FIBitmap(FreeImage_ConvertToFloat(src.ToPointer()));
        }
        public static unsafe FIBitmap ConvertToRGBF(FIBitmap src)
        {
            return new FIBitmap(FreeImage_ConvertToRGBF(src.ToPointer()));
        }
        public static unsafe FIBitmap ConvertToRGBAF(FIBitmap src)
        {
            return new FIBitmap(FreeImage_ConvertToRGBAF(src.ToPointer()));
        }
        public static unsafe FIBitmap ConvertToUINT16(FIBitmap src)
        {
            return new FIBitmap(FreeImage_ConvertToUINT16(src.ToPointer()));
        }
        public static unsafe FIBitmap ConvertToRGB16(FIBitmap src)
        {
            return new FIBitmap(FreeImage_ConvertToRGB16(src.ToPointer()));
        }
        public static unsafe FIBitmap ConvertToRGBA16(FIBitmap src)
        {
            return new FIBitmap(FreeImage_ConvertToRGBA16(src.ToPointer()));
        }
        /// <summary>
        /// Both type conversions pass 1 as the library's true value for their final flag.
        /// </summary>
        public static unsafe FIBitmap ConvertToType(FIBitmap dib, FreeImageType type)
        {
            return new FIBitmap(FreeImage_ConvertToType(dib.ToPointer(), (FREE_IMAGE_TYPE)type, 1));
        }
        public static unsafe FIBitmap ConvertToStandardType(FIBitmap dib)
        {
            return new FIBitmap(FreeImage_ConvertToStandardType(dib.ToPointer(), 1));
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool SaveToFile(FreeImageFormat fif, FIBitmap dib, string filename, FreeImageSaveFlags flags)
        {
            fixed (char* bptr = filename) return (FreeImage_SaveU((FREE_IMAGE_FORMAT)fif, dib.ToPointer(), bptr, (int)flags) == 0) ? false : true;
        }
        /// <summary>
        /// PropertyItem has no public constructor, so Activator is told to use a non-public one;
        /// the new item's fields start at their defaults.
        /// </summary>
        public static PropertyItem CreatePropertyItem()
        {
            return (PropertyItem)Activator.CreateInstance(typeof(PropertyItem), true);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool CloseMultiBitmap(FIMultiBitmap data, FreeImageSaveFlags flags)
        {
            FIMULTIBITMAP* multi = (FIMULTIBITMAP*)data.ToPointer();
            bool result = FreeImage_CloseMultiBitmap(multi, (int)flags) != 0;
            // The image is closed before its stream, so the stream stays valid for as long as the
            // image handle exists. The stream is closed before its buffer is deleted, and all
            // three fields are cleared so a later call does not release them twice.
            if (memoryMultiBitmap != null && multi == memoryMultiBitmapOwner)
            {
                FreeImage_CloseMemory(memoryMultiBitmap);
                delete((void*)memoryMultiBitmapBuffer);
                memoryMultiBitmap = null;
                memoryMultiBitmapBuffer = null;
                memoryMultiBitmapOwner = null;
            }
            return result;
        }
        /// <summary>
        /// Frees the native image; the FIBitmap wrapper is not changed here.
        /// </summary>
        public static unsafe void Unload(FIBitmap data)
        {
            FreeImage_Unload(data.ToPointer());
            // Also closes any single-image memory stream still recorded, and clears the handle.
            FreeImage_CloseMemory(memoryBitmap);
            memoryBitmap = null;
        }

        /// <summary>
        /// Acts only on the managed-dispose path. Because the field is static, disposing any
        /// instance clears the multipage stream for all callers. A later CloseMultiBitmap then
        /// finds it null and skips closing the stream and deleting its buffer.
        /// </summary>
        protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                if (memoryMultiBitmap != null)
                {
                    delete((void*)memoryMultiBitmap);
                    memoryMultiBitmap = null;
                }
            }
        }
        /// <summary>
        /// Runs the disposing path and keeps the finalizer from running for this instance.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
