/*
 * Wraps the FreeImage native API in static methods that turn managed enums into native ones,
 * unwrap FIBitmap, FIMultiBitmap, FITag and FIMetadata handles to raw pointers through ToPointer,
 * and wrap returned native pointers in new handle objects. Byte arrays are copied into native
 * memory from AllocateMemory before FreeImage sees them. The single-image and format-detection
 * paths close that memory stream before returning, but the multipage path keeps its stream, buffer
 * and resulting multibitmap in static fields until CloseMultiBitmap is handed that same
 * multibitmap. ConvertColorDepth builds one depth-selection routine from the greyscale, dither,
 * threshold, quantize and ConvertTo wrappers. Instances hold no state of their own, and their
 * Dispose acts on the shared static stream.
 */
using System;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using static NativeMethods;

namespace CyraNia.Imaging.Wrappers
{
    public partial class FreeImageWrapper : IDisposable
    {
        /// <summary>
        /// Holds every value of FreeImageMDModel, read once when the type initializes, so callers
        /// can walk all metadata models without calling Enum.GetValues again.
        /// </summary>
        public static Array FreeImageMDModels = Enum.GetValues(typeof(FreeImageMDModel));

        /// <summary>
        /// One static multipage stream is shared across all instances. Each multipage load from
        /// memory overwrites the previous pointer, so only the most recent stream can later be closed.
        /// </summary>
        private static unsafe FIMEMORY* memoryMultiBitmap;
        /// <summary>
        /// The native copy of the caller's bytes that backs memoryMultiBitmap. CloseMultiBitmap
        /// frees it together with the stream.
        /// </summary>
        private static unsafe byte* memoryMultiBitmapBuffer;
        /// <summary>
        /// The multibitmap pointer returned by the latest LoadMultiBitmapFromMemory.
        /// CloseMultiBitmap compares against it to decide whether the shared stream belongs to the
        /// bitmap being closed.
        /// </summary>
        private static unsafe FIMULTIBITMAP* memoryMultiBitmapOwner;

        /// <summary>
        /// Empty because every member but the Dispose pair is static, so an instance exists only to
        /// be disposed.
        /// </summary>
        public FreeImageWrapper()
        {
        }

        /// <summary>
        /// Frees the shared stream pointer through delete and clears the static field, so a later
        /// CloseMultiBitmap finds it null and skips its own stream cleanup. The field is static, so
        /// disposing any one instance affects all of them.
        /// </summary>
        private unsafe void Dispose_Inner()
        {
            if (memoryMultiBitmap != null)
            {
                FIMEMORY* pFIMEMORY = memoryMultiBitmap;
                delete(pFIMEMORY);
                if (pFIMEMORY != null)
                {
                    memoryMultiBitmap = null;
                }
            }
        }

        public static void FreeImageInitialize()
        {
            // Passes 0 for FreeImage's load-local-plugins-only flag.
            FreeImage_Initialise(0);
        }

        public static void FreeImageDeInitialize()
        {
            FreeImage_DeInitialise();
        }

        public static unsafe string GetFreeImageVersion()
        {
            // FreeImage hands back a zero-terminated byte string, so a null pointer becomes a null
            // result and anything else is copied up to the terminator.
            sbyte* ptr = FreeImage_GetVersion();
            if (ptr == null)
            {
                return null;
            }
            return new string(ptr);
        }

        /// <summary>
        /// Each bool becomes 1 or 0 for the native BOOL parameters, and the save flags go across as
        /// a plain int. The native pointer is wrapped as returned, with no null check here.
        /// </summary>
        public static unsafe FIMultiBitmap OpenMultiBitmap(FreeImageFormat fif, string filename, [MarshalAs(UnmanagedType.U1)] bool CreateNew, [MarshalAs(UnmanagedType.U1)] bool ReadOnly, [MarshalAs(UnmanagedType.U1)] bool KeepInMemory, FreeImageSaveFlags flags)
        {
            sbyte* ptr = ToAnsiPointer(filename);
            return new FIMultiBitmap(FreeImage_OpenMultiBitmap((FREE_IMAGE_FORMAT)fif, ptr, CreateNew ? 1 : 0, ReadOnly ? 1 : 0, KeepInMemory ? 1 : 0, (int)flags));
        }

        /// <summary>
        /// Copies data into a fresh native buffer, opens a FreeImage memory stream over it, and
        /// loads the multipage bitmap from that stream. Unlike LoadFromMemory, the stream stays
        /// open after return and is closed by CloseMultiBitmap. A second call overwrites all three
        /// static fields, so only the newest stream can be closed that way. A null data throws
        /// NullReferenceException at data.Length.
        /// </summary>
        public static unsafe FIMultiBitmap LoadMultiBitmapFromMemory(FreeImageFormat fif, byte[] data, FreeImageSaveFlags flags)
        {
            byte* ptr = (byte*)AllocateMemory((uint)data.Length);
            Marshal.Copy(data, 0, new IntPtr(ptr), data.Length);
            // The stream is stored in the static field before the load so that the field, the
            // buffer and the owner always describe the same memory-loaded multibitmap.
            memoryMultiBitmap = FreeImage_OpenMemory(ptr, (uint)data.Length);
            memoryMultiBitmapBuffer = ptr;
            FIMULTIBITMAP* multi = FreeImage_LoadMultiBitmapFromMemory((FREE_IMAGE_FORMAT)fif, memoryMultiBitmap, (int)flags);
            // Recorded so that CloseMultiBitmap can match this exact pointer later.
            memoryMultiBitmapOwner = multi;
            return new FIMultiBitmap(multi);
        }

        /// <summary>
        /// The file name goes to the native side as an ANSI string through ToAnsiPointer. The flags
        /// parameter is typed as save flags but is passed to the load call as an int.
        /// </summary>
        public static unsafe FIBitmap Load(FreeImageFormat fif, string filename, FreeImageSaveFlags flags)
        {
            sbyte* ptr = ToAnsiPointer(filename);
            return new FIBitmap(FreeImage_Load((FREE_IMAGE_FORMAT)fif, ptr, (int)flags));
        }

        public static unsafe FIBitmap LoadFromMemory(FreeImageFormat fif, byte[] data, FreeImageSaveFlags flags)
        {
            byte* ptr = (byte*)AllocateMemory((uint)data.Length);
            // The managed array is copied into native memory because FreeImage's memory stream
            // reads from a raw pointer.
            Marshal.Copy(data, 0, new IntPtr(ptr), data.Length);
            // The bitmap is fully decoded by the load, so the stream and its buffer are released
            // before returning.
            FIMEMORY* memory = FreeImage_OpenMemory(ptr, (uint)data.Length);
            FIBITMAP* loaded = FreeImage_LoadFromMemory((FREE_IMAGE_FORMAT)fif, memory, (int)flags);
            FreeImage_CloseMemory(memory);
            delete(ptr);
            return new FIBitmap(loaded);
        }

        /// <summary>
        /// Allocates a bitmap of a given FreeImage data type, such as float or 16-bit, where
        /// Allocate below always makes a standard bitmap. The masks describe how channels sit
        /// inside each pixel for 16, 24 and 32 bpp.
        /// </summary>
        public static unsafe FIBitmap AllocateT(FreeImageType type, int width, int height, int bpp, uint red_mask, uint green_mask, uint blue_mask)
        {
            return new FIBitmap(FreeImage_AllocateT((FREE_IMAGE_TYPE)type, width, height, bpp, red_mask, green_mask, blue_mask));
        }

        public static unsafe FIBitmap Allocate(int width, int height, int bpp, uint red_mask, uint green_mask, uint blue_mask)
        {
            return new FIBitmap(FreeImage_Allocate(width, height, bpp, red_mask, green_mask, blue_mask));
        }

        /// <summary>
        /// Appends a copy of the page to the end of the multipage bitmap.
        /// </summary>
        public static unsafe void AppendPage(FIMultiBitmap multidata, FIBitmap data)
        {
            FreeImage_AppendPage(multidata.ToPointer(), data.ToPointer());
        }

        /// <summary>
        /// Puts the page before the zero-based index page and shifts the later pages back.
        /// </summary>
        public static unsafe void InsertPage(FIMultiBitmap multidata, int page, FIBitmap data)
        {
            FreeImage_InsertPage(multidata.ToPointer(), page, data.ToPointer());
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool MovePage(FIMultiBitmap multidata, int target, int source)
        {
            return FreeImage_MovePage(multidata.ToPointer(), target, source) != 0;
        }

        public static unsafe void DeletePage(FIMultiBitmap data, int page)
        {
            FreeImage_DeletePage(data.ToPointer(), page);
        }

        public static unsafe int GetPageCount(FIMultiBitmap data)
        {
            return FreeImage_GetPageCount(data.ToPointer());
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool Invert(FIBitmap data)
        {
            // Inverts the pixels in place and returns whether the native call reported success.
            return FreeImage_Invert(data.ToPointer()) != 0;
        }

        public static unsafe FIBitmap Rescale(FIBitmap data, int width, int height, FreeImageFilter filter)
        {
            // FreeImage returns a new bitmap of the requested size, and the source is left as it
            // was, so the caller owns both and must Unload each.
            return new FIBitmap(FreeImage_Rescale(data.ToPointer(), width, height, (FREE_IMAGE_FILTER)filter));
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool IsTransparent(FIBitmap dib)
        {
            return FreeImage_IsTransparent(dib.ToPointer()) != 0;
        }

        public static unsafe int GetTransparencyCount(FIBitmap dib)
        {
            // The native uint count is cast to int for callers.
            return (int)FreeImage_GetTransparencyCount(dib.ToPointer());
        }

        /// <summary>
        /// Reads the count first and then copies exactly that many bytes from the native table into
        /// a new managed array. With a count of 0 the array is empty and the table pointer is never
        /// read. For a count of 3 the loop copies ptr[0], ptr[1] and ptr[2].
        /// </summary>
        public static unsafe byte[] GetTransparencyTable(FIBitmap dib)
        {
            uint count = FreeImage_GetTransparencyCount(dib.ToPointer());
            byte[] table = new byte[(int)count];
            byte* ptr = FreeImage_GetTransparencyTable(dib.ToPointer());
            int i = 0;
            if (i < count)
            {
                do
                {
                    table[i] = ptr[i];
                    i++;
                }
                while (i < count);
            }
            return table;
        }

        public static unsafe int GetHeight(FIBitmap dib)
        {
            return (int)FreeImage_GetHeight(dib.ToPointer());
        }

        public static unsafe int GetWidth(FIBitmap dib)
        {
            return (int)FreeImage_GetWidth(dib.ToPointer());
        }

        public static unsafe int GetPitch(FIBitmap dib)
        {
            // Pitch is the byte width of one scanline as FreeImage stores it, which can be larger
            // than width times bytes per pixel.
            return (int)FreeImage_GetPitch(dib.ToPointer());
        }

        public static unsafe int GetDotsPerMeterX(FIBitmap dib)
        {
            return (int)FreeImage_GetDotsPerMeterX(dib.ToPointer());
        }

        public static unsafe int GetDotsPerMeterY(FIBitmap dib)
        {
            return (int)FreeImage_GetDotsPerMeterY(dib.ToPointer());
        }

        public static unsafe int GetResolutionX(FIBitmap dib)
        {
            // Converts dots per metre to dots per inch, since 0.0254 is metres per inch, and adds
            // 0.5 before truncating to round. For example, 2835 dpm gives 2835 * 0.0254 = 72.009,
            // plus 0.5 = 72.509, which truncates to 72.
            return (int)(FreeImage_GetDotsPerMeterX(dib.ToPointer()) * 0.0254 + 0.5);
        }

        public static unsafe int GetResolutionY(FIBitmap dib)
        {
            return (int)(FreeImage_GetDotsPerMeterY(dib.ToPointer()) * 0.0254 + 0.5);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool GetFormatParameters(PixelFormat format, [Out] FreeImageType type, out uint bpp, out uint red_mask, out uint green_mask, out uint blue_mask)
        {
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
                // In hex, the masks are 0x7C00, 0x03E0 and 0x001F: five bits each for red, green
                // and blue in bits 10 to 14, 5 to 9 and 0 to 4. The 1555 variant shares them
                // because its alpha bit is not described by any mask here.
                case PixelFormat.Format16bppRgb555:
                case PixelFormat.Format16bppArgb1555:
                    bpp = 16u;
                    red_mask = 31744u;
                    green_mask = 992u;
                    blue_mask = 31u;
                    result = true;
                    break;
                // In hex, the masks are 0xF800, 0x07E0 and 0x001F, which give red 5 bits, green 6
                // bits and blue 5 bits.
                case PixelFormat.Format16bppRgb565:
                    bpp = 16u;
                    red_mask = 63488u;
                    green_mask = 2016u;
                    blue_mask = 31u;
                    result = true;
                    break;
                case PixelFormat.Format16bppGrayScale:
                    bpp = 16u;
                    result = true;
                    break;
                // In hex, the masks are 0xFF0000, 0x00FF00 and 0x0000FF, one byte per channel.
                case PixelFormat.Format24bppRgb:
                    bpp = 24u;
                    red_mask = 16711680u;
                    green_mask = 65280u;
                    blue_mask = 255u;
                    result = true;
                    break;
                // All three 32-bit formats share the 24-bit masks. Alpha and premultiplication are
                // not expressed through these outputs.
                case PixelFormat.Format32bppRgb:
                case PixelFormat.Format32bppPArgb:
                case PixelFormat.Format32bppArgb:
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

        public static unsafe void SetDotsPerMeterX(FIBitmap dib, uint res)
        {
            FreeImage_SetDotsPerMeterX(dib.ToPointer(), res);
        }

        public static unsafe void SetDotsPerMeterY(FIBitmap dib, uint res)
        {
            FreeImage_SetDotsPerMeterY(dib.ToPointer(), res);
        }

        public static unsafe void SetResolutionX(FIBitmap dib, uint res)
        {
            // Converts dots per inch to dots per metre, rounding by adding 0.5 before the cast.
            // For example, 300 dpi gives 300 / 0.0254 = 11811.02, plus 0.5, which truncates to
            // 11811.
            FreeImage_SetDotsPerMeterX(dib.ToPointer(), (uint)(res / 0.0254 + 0.5));
        }

        public static unsafe void SetResolutionY(FIBitmap dib, uint res)
        {
            FreeImage_SetDotsPerMeterY(dib.ToPointer(), (uint)(res / 0.0254 + 0.5));
        }

        public static unsafe FreeImageFormat GetFileType(string filename)
        {
            // Detects the format from the file's contents. The 0 fills FreeImage's size argument.
            return (FreeImageFormat)FreeImage_GetFileType(ToAnsiPointer(filename), 0);
        }

        public static unsafe FreeImageFormat GetFileTypeFromMemory(byte[] data)
        {
            byte* ptr = (byte*)AllocateMemory((uint)data.Length);
            Marshal.Copy(data, 0, new IntPtr(ptr), data.Length);
            // This stream is local and is closed before returning, unlike the multipage load,
            // because only the format result is needed.
            FIMEMORY* memory = FreeImage_OpenMemory(ptr, (uint)data.Length);
            // The managed array length is passed as the number of bytes the detector may examine.
            FREE_IMAGE_FORMAT result = FreeImage_GetFileTypeFromMemory(memory, data.Length);
            FreeImage_CloseMemory(memory);
            delete(ptr);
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
        /// Gives a GDI+ format only for standard FIT_BITMAP images. Any other FreeImage type, and
        /// any depth not listed, such as 48 or 64, stays Undefined. The 32-bit case always maps to
        /// Format32bppArgb, whatever the alpha content.
        /// </summary>
        public static unsafe PixelFormat GetPixelFormat(FIBitmap data)
        {
            PixelFormat pixelFormat = PixelFormat.Undefined;
            if (FreeImage_GetImageType(data.ToPointer()) == FREE_IMAGE_TYPE.FIT_BITMAP)
            {
                switch (FreeImage_GetBPP(data.ToPointer()))
                {
                    case 1u:
                        pixelFormat = PixelFormat.Format1bppIndexed;
                        break;
                    case 4u:
                        pixelFormat = PixelFormat.Format4bppIndexed;
                        break;
                    case 8u:
                        pixelFormat = PixelFormat.Format8bppIndexed;
                        break;
                    case 16u:
                        // The 565 masks are tested first, and the 555 test below can then override
                        // the result. For masks 63488, 2016 and 31 the first test sets
                        // Format16bppRgb565 and the second fails on green. For masks 31744, 992
                        // and 31 only the second test matches. Any other 16-bit layout stays
                        // Undefined.
                        if (FreeImage_GetBlueMask(data.ToPointer()) == 31 && FreeImage_GetGreenMask(data.ToPointer()) == 2016)
                        {
                            pixelFormat = ((FreeImage_GetRedMask(data.ToPointer()) != 63488) ? PixelFormat.Undefined : PixelFormat.Format16bppRgb565);
                        }
                        if (FreeImage_GetBlueMask(data.ToPointer()) == 31 && FreeImage_GetGreenMask(data.ToPointer()) == 992 && FreeImage_GetRedMask(data.ToPointer()) == 31744)
                        {
                            pixelFormat = PixelFormat.Format16bppRgb555;
                        }
                        break;
                    case 24u:
                        pixelFormat = PixelFormat.Format24bppRgb;
                        break;
                    case 32u:
                        pixelFormat = PixelFormat.Format32bppArgb;
                        break;
                }
            }
            return pixelFormat;
        }

        /// <summary>
        /// Returns null for images with no palette, which FreeImage reports as 0 colors used.
        /// Otherwise it wraps the native palette pointer along with its entry count.
        /// </summary>
        public static unsafe Palette GetPalette(FIBitmap data)
        {
            FIBITMAP* ptr = data.ToPointer();
            uint colors = FreeImage_GetColorsUsed(ptr);
            if (colors == 0)
            {
                return null;
            }
            return new Palette(FreeImage_GetPalette(ptr), colors);
        }

        /// <summary>
        /// Writes the palette back only when its length equals the bitmap's colors-used count. A
        /// bitmap with no palette, or a size mismatch, makes this a silent no-op.
        /// </summary>
        public static unsafe void SetPalette(FIBitmap data, Palette pal)
        {
            FIBITMAP* ptr = data.ToPointer();
            uint colors = FreeImage_GetColorsUsed(ptr);
            if (colors != 0 && colors == pal.data.Length)
            {
                tagRGBQUAD* palette = FreeImage_GetPalette(ptr);
                pal.ToRGBQUAD(palette);
            }
        }

        public static unsafe void SetTransparencyTable(FIBitmap data, byte[] table, int count)
        {
            // The table is copied into native memory before the call. The count the native side
            // receives is the caller's count, not table.Length.
            byte* ptr = (byte*)AllocateMemory((uint)table.Length);
            Marshal.Copy(table, 0, new IntPtr(ptr), table.Length);
            FreeImage_SetTransparencyTable(data.ToPointer(), ptr, count);
        }

        /// <summary>
        /// Each ConvertTo wrapper below returns a new FreeImage bitmap and leaves the source
        /// untouched, so the caller owns both results and releases each through Unload.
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

        public static unsafe FIBitmap ConvertColorDepth(FIBitmap dib, FreeImageColorDepth conversion, ushort threshold, FreeImageDither ditherMethod, FreeImageQuantize quantizationMethod, [MarshalAs(UnmanagedType.U1)] bool unloadSource)
        {
            // This tests the wrapped native data. A null dib reference throws
            // NullReferenceException here instead.
            if (dib.data == null)
            {
                throw new ArgumentNullException("dib");
            }
            FIBitmap converted = null;
            // One empty Palette serves as the reserve palette for every ColorQuantizeEx call in
            // the switch.
            Palette palette = new Palette();
            // The source depth is read once and compared in each case to detect input that already
            // has the target depth.
            uint bpp = FreeImage_GetBPP(dib.ToPointer());
            // FICDREORDERPALETTE is tested as a separate flag; it only matters when the source
            // already has the target depth and is greyscale, where it forces a new bitmap instead
            // of returning the source.
            bool reorderPalette = (conversion & FreeImageColorDepth.FICDREORDERPALETTE) != 0;
            // FICDFORCEGREYSCALE is tested as a separate flag; when set, each branch goes through
            // greyscale, dither or threshold rather than colour quantization.
            bool forceGreyscale = (conversion & FreeImageColorDepth.FICDFORCEGREYSCALE) != 0;
            if (FreeImage_GetImageType(dib.ToPointer()) == FREE_IMAGE_TYPE.FIT_BITMAP)
            {
                // Only the low byte selects the target depth; FICDREORDERPALETTE and
                // FICDFORCEGREYSCALE are flags read separately above, so a conversion value carries
                // both a depth and its modifiers.
                switch (conversion & (FreeImageColorDepth)0xFF)
                {
                    case FreeImageColorDepth.FICD01BPPDITHER:
                        if (bpp == 1)
                        {
                            bool isGreyscale = IsGreyscaleImage(dib);
                            // Same depth in, same depth out: a new bitmap is made only if forceGreyscale
                            // is set on a colour image or reorderPalette on a greyscale one; otherwise
                            // the result stays null and the source is returned unchanged.
                            if (!(forceGreyscale && !isGreyscale) && !(reorderPalette && isGreyscale))
                            {
                                break;
                            }
                            // Reached only for a 1-bit source that must change: a colour one being
                            // forced to greyscale, or a greyscale one whose palette is to be
                            // reordered. Dithering produces a fresh 1-bit bitmap.
                            converted = new FIBitmap(FreeImage_Dither(dib.ToPointer(), (FREE_IMAGE_DITHER)ditherMethod));
                        }
                        else if (forceGreyscale)
                        {
                            // Dithering turns a source of any depth straight into a monochrome
                            // bitmap, which meets the greyscale request without a quantizing step.
                            converted = new FIBitmap(FreeImage_Dither(dib.ToPointer(), (FREE_IMAGE_DITHER)ditherMethod));
                        }
                        else
                        {
                            FIBitmap bitmap24 = new FIBitmap(FreeImage_ConvertTo24Bits(dib.ToPointer()));
                            // Reduces to a 2-entry palette at 1 bpp by way of 24 bits. The
                            // arguments follow the ColorQuantizeEx signature
                            // (PaletteSize, ReserveSize, ReservePalette).
                            converted = ColorQuantizeEx(bitmap24, quantizationMethod, 2, 1, palette);
                            // The 24-bit intermediate belongs to this method and is released here.
                            Unload(bitmap24);
                        }
                        break;
                    case FreeImageColorDepth.FICD01BPPTHRESHOLD:
                        // Mirrors the dither case, but uses a fixed threshold. The ushort
                        // threshold is cast to byte, which keeps only its low 8 bits: 128 stays
                        // 128, while 300 becomes 44.
                        if (bpp == 1)
                        {
                            bool isGreyscale = IsGreyscaleImage(dib);
                            if (!(forceGreyscale && !isGreyscale) && !(reorderPalette && isGreyscale))
                            {
                                break;
                            }
                            converted = new FIBitmap(FreeImage_Threshold(dib.ToPointer(), (byte)threshold));
                        }
                        else if (forceGreyscale)
                        {
                            converted = new FIBitmap(FreeImage_Threshold(dib.ToPointer(), (byte)threshold));
                        }
                        else
                        {
                            FIBitmap bitmap24 = new FIBitmap(FreeImage_ConvertTo24Bits(dib.ToPointer()));
                            converted = ColorQuantizeEx(bitmap24, quantizationMethod, 2, 1, palette);
                            Unload(bitmap24);
                        }
                        break;
                    case FreeImageColorDepth.FICD04BPP:
                        // Greyscale output at 4 bpp goes through an 8-bit greyscale intermediate
                        // and then ConvertTo4Bits. That intermediate is released at once, because
                        // only the 4-bit result is returned.
                        if (bpp == 4)
                        {
                            bool isGreyscale = IsGreyscaleImage(dib);
                            if (!(forceGreyscale && !isGreyscale) && !(reorderPalette && isGreyscale))
                            {
                                break;
                            }
                            FIBitmap greyscale = new FIBitmap(FreeImage_ConvertToGreyscale(dib.ToPointer()));
                            converted = new FIBitmap(FreeImage_ConvertTo4Bits(greyscale.ToPointer()));
                            Unload(greyscale);
                        }
                        else if (forceGreyscale || (bpp == 1 && FreeImage_GetColorType(dib.ToPointer()) == FREE_IMAGE_COLOR_TYPE.FIC_PALETTE))
                        {
                            FIBitmap greyscale = new FIBitmap(FreeImage_ConvertToGreyscale(dib.ToPointer()));
                            converted = new FIBitmap(FreeImage_ConvertTo4Bits(greyscale.ToPointer()));
                            Unload(greyscale);
                        }
                        else
                        {
                            FIBitmap bitmap24 = new FIBitmap(FreeImage_ConvertTo24Bits(dib.ToPointer()));
                            // Quantizes to a 16-entry palette, passing 4 as the reserve size along
                            // with the shared empty palette.
                            converted = ColorQuantizeEx(bitmap24, quantizationMethod, 16, 4, palette);
                            Unload(bitmap24);
                        }
                        break;
                    case FreeImageColorDepth.FICD08BPP:
                        // Same-depth handling mirrors the 1-bit cases: an 8-bit source is rebuilt
                        // only when forced to greyscale while colour, or when its palette is to be
                        // reordered while greyscale.
                        if (bpp == 8)
                        {
                            bool isGreyscale = IsGreyscaleImage(dib);
                            if (!(forceGreyscale && !isGreyscale) && !(reorderPalette && isGreyscale))
                            {
                                break;
                            }
                            converted = new FIBitmap(FreeImage_ConvertToGreyscale(dib.ToPointer()));
                        }
                        else if (forceGreyscale)
                        {
                            converted = new FIBitmap(FreeImage_ConvertToGreyscale(dib.ToPointer()));
                        }
                        else
                        {
                            FIBitmap bitmap24 = new FIBitmap(FreeImage_ConvertTo24Bits(dib.ToPointer()));
                            // The 8-bit colour path uses plain ColorQuantize on a 24-bit copy,
                            // which gives a palette of up to 256 entries with no reserve.
                            converted = new FIBitmap(FreeImage_ColorQuantize(bitmap24.ToPointer(), (FREE_IMAGE_QUANTIZE)quantizationMethod));
                            Unload(bitmap24);
                        }
                        break;
                    case FreeImageColorDepth.FICD16BPP:
                        // The greyscale path here has no same-depth shortcut, so a 16-bit source
                        // still produces a new bitmap.
                        if (forceGreyscale)
                        {
                            FIBitmap greyscale = new FIBitmap(FreeImage_ConvertToGreyscale(dib.ToPointer()));
                            converted = new FIBitmap(FreeImage_ConvertTo16Bits565(greyscale.ToPointer()));
                            Unload(greyscale);
                        }
                        else if (bpp != 16 || FreeImage_GetRedMask(dib.ToPointer()) != 63488 || FreeImage_GetGreenMask(dib.ToPointer()) != 2016 || FreeImage_GetBlueMask(dib.ToPointer()) != 31)
                        {
                            converted = new FIBitmap(FreeImage_ConvertTo16Bits565(dib.ToPointer()));
                        }
                        break;
                    case FreeImageColorDepth.FICD16BPP555:
                        if (forceGreyscale)
                        {
                            FIBitmap greyscale = new FIBitmap(FreeImage_ConvertToGreyscale(dib.ToPointer()));
                            converted = new FIBitmap(FreeImage_ConvertTo16Bits555(greyscale.ToPointer()));
                            Unload(greyscale);
                        }
                        else if (bpp != 16 || FreeImage_GetRedMask(dib.ToPointer()) != 31744 || FreeImage_GetGreenMask(dib.ToPointer()) != 992 || FreeImage_GetBlueMask(dib.ToPointer()) != 31)
                        {
                            converted = new FIBitmap(FreeImage_ConvertTo16Bits555(dib.ToPointer()));
                        }
                        break;
                    case FreeImageColorDepth.FICD24BPP:
                        if (forceGreyscale)
                        {
                            FIBitmap greyscale = new FIBitmap(FreeImage_ConvertToGreyscale(dib.ToPointer()));
                            converted = new FIBitmap(FreeImage_ConvertTo24Bits(greyscale.ToPointer()));
                            Unload(greyscale);
                        }
                        else if (bpp != 24)
                        {
                            converted = new FIBitmap(FreeImage_ConvertTo24Bits(dib.ToPointer()));
                        }
                        break;
                    case FreeImageColorDepth.FICD32BPP:
                        if (forceGreyscale)
                        {
                            FIBitmap greyscale = new FIBitmap(FreeImage_ConvertToGreyscale(dib.ToPointer()));
                            converted = new FIBitmap(FreeImage_ConvertTo32Bits(greyscale.ToPointer()));
                            Unload(greyscale);
                        }
                        else if (bpp != 32)
                        {
                            converted = new FIBitmap(FreeImage_ConvertTo32Bits(dib.ToPointer()));
                        }
                        break;
                }
            }
            // Callers can compare the returned reference with dib to tell whether a new bitmap was
            // made and whether they now own two bitmaps.
            if (converted == null)
            {
                return dib;
            }
            // The source is released only when a new bitmap was produced.
            if (unloadSource)
            {
                Unload(dib);
            }
            return converted;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool HasBackgroundColor(FIBitmap dib)
        {
            return FreeImage_HasBackgroundColor(dib.ToPointer()) != 0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool GetBackgroundColor(FIBitmap dib, RgbQuad rgb)
        {
            return FreeImage_GetBackgroundColor(dib.ToPointer(), rgb.ToPointer()) != 0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool SetBackgroundColor(FIBitmap dib, RgbQuad rgb)
        {
            return FreeImage_SetBackgroundColor(dib.ToPointer(), rgb.ToPointer()) != 0;
        }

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
            switch (FreeImage_GetBPP(dib.ToPointer()))
            {
                default:
                    result = false;
                    break;
                case 8u:
                case 1u:
                case 4u:
                    {
                        // The palette is read through GetPalette, which returns null when the
                        // bitmap reports no colors used.
                        Palette p = GetPalette(dib);
                        for (int i = 0; i < p.data.Length; i++)
                        {
                            RgbQuad rgbQuad = p.data[i];
                            byte rgbRed = rgbQuad.rgbRed;
                            if (rgbRed != rgbQuad.rgbGreen || rgbRed != rgbQuad.rgbBlue)
                            {
                                result = false;
                                break;
                            }
                        }
                        break;
                    }
            }
            return result;
        }

        public static unsafe uint GetColorsUsed(FIBitmap dib)
        {
            return FreeImage_GetColorsUsed(dib.ToPointer());
        }

        /// <summary>
        /// Quantizes to PaletteSize entries, of which the first ReserveSize come from
        /// ReservePalette after its conversion to native RGBQUAD form. ConvertColorDepth calls it
        /// with sizes 2 and 16.
        /// </summary>
        public static unsafe FIBitmap ColorQuantizeEx(FIBitmap dib, FreeImageQuantize quantize, int PaletteSize, int ReserveSize, Palette ReservePalette)
        {
            return new FIBitmap(FreeImage_ColorQuantizeEx(dib.ToPointer(), (FREE_IMAGE_QUANTIZE)quantize, PaletteSize, ReserveSize, ReservePalette.ToRGBQUAD()));
        }

        public static unsafe void FindCloseMetadata(FIMetadata mdhandle)
        {
            // Ends a metadata search and frees the handle that FreeImage opened for it.
            FreeImage_FindCloseMetadata(mdhandle.ToPointer());
        }

        public static unsafe ulong GetTagLength(FITag tag)
        {
            return FreeImage_GetTagLength(tag.ToPointer());
        }

        public static unsafe ulong GetTagID(FITag tag)
        {
            // The native ID is first cast to uint and then widened to the ulong return type.
            return (uint)FreeImage_GetTagID(tag.ToPointer());
        }

        public static unsafe FreeImageMDType GetTagType(FITag tag)
        {
            return (FreeImageMDType)FreeImage_GetTagType(tag.ToPointer());
        }

        public static unsafe FITag CreateTag()
        {
            // Creates an empty native tag. Its ID, type, length and value are set through the
            // setters below.
            return new FITag(FreeImage_CreateTag());
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool SetTagValue(FITag tag, byte[] value)
        {
            // The native side takes as many bytes from this pointer as the tag's length says, so
            // SetTagLength belongs before SetTagValue.
            byte* ptr = (byte*)AllocateMemory((uint)value.Length);
            Marshal.Copy(value, 0, new IntPtr(ptr), value.Length);
            return FreeImage_SetTagValue(tag.ToPointer(), ptr) != 0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool SetTagLength(FITag tag, uint length)
        {
            return FreeImage_SetTagLength(tag.ToPointer(), length) != 0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool SetTagID(FITag tag, ushort id)
        {
            return FreeImage_SetTagID(tag.ToPointer(), id) != 0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool SetTagType(FITag tag, FreeImageMDType type)
        {
            return FreeImage_SetTagType(tag.ToPointer(), (FREE_IMAGE_MDTYPE)type) != 0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool SetMetadata(FreeImageMDModel model, FIBitmap dib, string key, FITag tag)
        {
            // The key is sent as an ANSI string, and the tag is attached to the bitmap under the
            // given metadata model.
            return FreeImage_SetMetadata((FREE_IMAGE_MDMODEL)model, dib.ToPointer(), ToAnsiPointer(key), tag.ToPointer()) != 0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool CloneMetadata(FIBitmap dst, FIBitmap src)
        {
            // Copies all metadata from src onto dst. A nonzero native result becomes true.
            return FreeImage_CloneMetadata(dst.ToPointer(), src.ToPointer()) != 0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool FIFSupportsReading(FreeImageFormat fif)
        {
            // These three capability checks take only enum values, so they need no pointer
            // handling.
            return FreeImage_FIFSupportsReading((FREE_IMAGE_FORMAT)fif) != 0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool FIFSupportsWriting(FreeImageFormat fif)
        {
            return FreeImage_FIFSupportsWriting((FREE_IMAGE_FORMAT)fif) != 0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool FIFSupportsExportType(FreeImageFormat fif, FreeImageType type)
        {
            return FreeImage_FIFSupportsExportType((FREE_IMAGE_FORMAT)fif, (FREE_IMAGE_TYPE)type) != 0;
        }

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

        public static unsafe FIBitmap ConvertToType(FIBitmap dib, FreeImageType type)
        {
            // The trailing 1 asks FreeImage to scale values linearly when the target type's range
            // differs from the source's.
            return new FIBitmap(FreeImage_ConvertToType(dib.ToPointer(), (FREE_IMAGE_TYPE)type, 1));
        }

        public static unsafe FIBitmap ConvertToStandardType(FIBitmap dib)
        {
            // Converts back to a standard 8-bit-based bitmap, again passing 1 for linear scaling.
            return new FIBitmap(FreeImage_ConvertToStandardType(dib.ToPointer(), 1));
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool SaveToFile(FreeImageFormat fif, FIBitmap dib, string filename, FreeImageSaveFlags flags)
        {
            // Unlike the load paths, which pass ANSI strings, saving sends a wide-character path
            // to FreeImage_SaveU.
            char* ptr = ToUnicodePointer(filename);
            return FreeImage_SaveU((FREE_IMAGE_FORMAT)fif, dib.ToPointer(), ptr, (int)flags) != 0;
        }

        public static PropertyItem CreatePropertyItem()
        {
            // PropertyItem has no public constructor, so the nonPublic overload of Activator
            // creates an empty instance. Callers then fill in its Id, Type, Len and Value.
            return (PropertyItem)Activator.CreateInstance(typeof(PropertyItem), nonPublic: true);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool CloseMultiBitmap(FIMultiBitmap data, FreeImageSaveFlags flags)
        {
            // The multibitmap is closed first, while its stream is still open, and only then is
            // the stream released.
            bool result = FreeImage_CloseMultiBitmap(data.ToPointer(), (int)flags) != 0;
            // Closes the multipage stream and frees its buffer only for the bitmap loaded from it.
            if (memoryMultiBitmap != null && data.ToPointer() == memoryMultiBitmapOwner)
            {
                FreeImage_CloseMemory(memoryMultiBitmap);
                delete(memoryMultiBitmapBuffer);
                memoryMultiBitmap = null;
                memoryMultiBitmapBuffer = null;
                memoryMultiBitmapOwner = null;
            }
            return result;
        }

        public static unsafe void Unload(FIBitmap data)
        {
            // Frees the native bitmap. The FIBitmap wrapper should not be passed to any other call
            // afterwards.
            FreeImage_Unload(data.ToPointer());
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Only the explicit Dispose path releases the shared stream. A call with disposing
            // false releases nothing.
            if (disposing)
            {
                Dispose_Inner();
            }
        }

        public void Dispose()
        {
            // Runs the managed cleanup and then tells the GC that no finalization is needed for
            // this instance.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
