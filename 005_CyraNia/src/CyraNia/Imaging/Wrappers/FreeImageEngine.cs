using System;
using System.Runtime.InteropServices;

namespace CyraNia.Imaging.Wrappers
{
    /// <summary>
    /// <p>FIF Representation.</p>
    /// <p>Defines the list of image formats supported by the library. The FIF_UNKNOWN
    /// id is reserved for image formats that are unknown by the library. </p>
    /// <p>Bitmap support (ie where FreeImage_FIFSupportsReading/Writing = true) :</p>
    /// <ul>
    /// <li>FIF_TIFF	- Microsoft's Tagged Image File Format
    /// <li>FIF_BMP		- Microsoft Windows Bitmap
    /// <li>FIF_DDS		- DirectDraw Surface
    /// <li>FIF_EXR     - ILM OpenEXR
    /// <li>FIF_GIF     - Graphics Interchange Format
    /// <li>FIF_HDR		- High Dynamic Range Image
    /// <li>FIF_ICO		- Microsoft Windows Icon
    /// <li>FIF_IFF		- Amiga IFF
    /// <li>FIF_J2K		- JPEG 2000 codestream
    /// <li>FIF_JNG		- JPEG Network Graphics
    /// <li>FIF_JP2		- JPEG 2000 file format
    /// <li>FIF_JPEG	- Joint Photographic Experts Group
    /// <li>FIF_JXR     - JPEG XR (formerly Microsoft HD Photo)
    /// <li>FIF_KOALA	- C64 Koala Graphics
    /// <li>FIF_LBM		- Amiga IFF (same as IFF)
    /// <li>FIF_MNG		- Multiple Network Graphics
    /// <li>FIF_PBM		- Portable Bitmap (ASCII)
    /// <li>FIF_PBMRAW	- Portable Bitmap (RAW)
    /// <li>FIF_PCD		- Kodak PhotoCD
	/// <li>FIF_PCX     - Zsoft Paintbrush
    /// <li>FIF_PFM     - Portable floatmap
    /// <li>FIF_PGM     - Portable Greymap (ASCII)
    /// <li>FIF_PGMRAW	- Portable Greymap (RAW)
    /// <li>FIF_PICT	- Macintosh Quickdraw/PICT
    /// <li>FIF_PNG		- Portable Network Graphics
    /// <li>FIF_PPM     - Portable Pixelmap (ASCII)
    /// <li>FIF_PPMRAW	- Portable Pixelmap (RAW)
    /// <li>FIF_PSD		- Adobe Photoshop
    /// <li>FIF_RAS		- Sun Raster Image
    /// <li>FIF_RAW		- RAW camera image
    /// <li>FIF_SGI		- Silicon Graphics Image
    /// <li>FIF_TARGA	- Truevision Targa
    /// <li>FIF_TIFF	- Tagged Image File Format
    /// <li>FIF_WBMP	- Wireless Bitmap
    /// <li>FIF_WEBP	- Google WebP image format
    /// <li>FIF_XBM		- X11 Bitmap Format
    /// <li>FIF_XPM		- X11 Pixmap Format 
    /// </ul>
    /// <p>Forbidden writings :</p>
    /// <ul>
    /// <li>FIF_RAW		- RAW camera image
    /// <li>FIF_JP2		- JPEG 2000 file format
    /// </ul>
    /// <p>Loading and saving metadata</p>
    /// <ul>
    /// <li>FIF_JPEG		- load and save metadata from/to EXIF, IPTC and XMP format 
    /// </ul>
    /// </summary>
    public enum FreeImageFormat
    {
        /// <summary>
        ///  unknown format (returned value only, never use it as input value)
        /// </summary>
        FIFUNKNOWN   = -1,
        /// <summary>
        /// Windows or OS/2 Bitmap File (*.BMP)
        /// </summary>
        FIFBMP		= 0,		/* Windows or OS/2 Bitmap File (*.BMP) */
        /// <summary>
        /// Windows Icon (*.ICO)
        /// </summary>
        FIFICO		= 1,		/* Windows Icon (*.ICO) */
        /// <summary>
        /// JPEG - JFIF Compliant (*.jif, *.jpg, *.jpeg)
        /// </summary>
        FIFJPEG		= 2,		/* JPEG - JFIF Compliant (*.jif, *.jpg, *.jpeg) */
        /// <summary>
        /// JPEG Network Graphics (*.jng)
        /// </summary>
        FIFJNG		= 3,		/* JPEG Network Graphics (*.jng) */
        /// <summary>
        /// Commodore 64 Koala format (*.koa)
        /// </summary>
        FIFKOALA	= 4,		/* Commodore 64 Koala format (*.koa) */
        /// <summary>
        /// Amiga IFF (*.iff, *.lbm)
        /// </summary>
        FIFLBM		= 5,		/* Amiga IFF (*.iff, *.lbm) */
        /// <summary>
        /// Shares the value 5 with FIFLBM, so IFF and LBM are the same format code; converting 5
        /// back to a name can give either one, so never use ToString or Enum.GetName on this value
        /// to tell them apart.
        /// </summary>
        FIFIFF		= 5,
        /// <summary>
        /// Multiple Network Graphics (*.mng)
        /// </summary>
        FIFMNG		= 6,		/* Multiple Network Graphics (*.mng) */
        /// <summary>
        /// Portable Bitmap (ASCII) (*.pbm)
        /// </summary>
        FIFPBM		= 7,		/* Portable Bitmap (ASCII) (*.pbm) */
        /// <summary>
        /// Portable Bitmap (RAW) (*.pbm)
        /// </summary>
        FIFPBMRAW	= 8,		/* Portable Bitmap (RAW) (*.pbm) */
        /// <summary>
        /// Kodak PhotoCD (*.pcd)
        /// </summary>
        FIFPCD		= 9,		/* Kodak PhotoCD (*.pcd) */
        /// <summary>
        /// Zsoft Paintbrush PCX bitmap format (*.pcx)
        /// </summary>
        FIFPCX		= 10,		/* Zsoft Paintbrush PCX bitmap format (*.pcx) */
        /// <summary>
        /// Portable Greymap (ASCII) (*.pgm)
        /// </summary>
        FIFPGM		= 11,		/* Portable Greymap (ASCII) (*.pgm) */
        /// <summary>
        /// Portable Greymap (RAW) (*.pgm)
        /// </summary>
        FIFPGMRAW	= 12,		/* Portable Greymap (RAW) (*.pgm) */
        /// <summary>
        /// Portable Network Graphics (*.png)
        /// </summary>
        FIFPNG		= 13,		/* Portable Network Graphics (*.png) */
        /// <summary>
        /// Portable Pixelmap (ASCII) (*.ppm)
        /// </summary>
        FIFPPM		= 14,		/* Portable Pixelmap (ASCII) (*.ppm) */
        /// <summary>
        /// Portable Pixelmap (RAW) (*.ppm)
        /// </summary>
        FIFPPMRAW	= 15,		/* Portable Pixelmap (RAW) (*.ppm) */
        /// <summary>
        /// Sun Raster Image (*.ras)
        /// </summary>
        FIFRAS		= 16,		/* Sun Raster Image (*.ras) */
        /// <summary>
        /// Truevision Targa files (*.tga, *.targa)
        /// </summary>
        FIFTARGA	= 17,		/* Truevision Targa files (*.tga, *.targa) */
        /// <summary>
        ///Tagged Image File Format (*.tif, *.tiff)
        /// </summary>
        FIFTIFF		= 18,		/* Tagged Image File Format (*.tif, *.tiff) */
        /// <summary>
        /// Wireless Bitmap (*.wap, *.bmp, *.wbmp)
        /// </summary>
        FIFWBMP		= 19,		/* Wireless Bitmap (*.wap, *.bmp, *.wbmp) */
        /// <summary>
        /// Adobe Photoshop (*.psd)
        /// </summary>
        FIFPSD		= 20,		/* Adobe Photoshop (*.psd) */
        /// <summary>
        /// Dr. Halo (*.cut)
        /// </summary>
        FIFCUT		= 21,		/* Dr. Halo (*.cut) */
        /// <summary>
        /// X11 bitmap (*.xbm)
        /// </summary>
        FIFXBM		= 22,		/* X11 bitmap (*.xbm) */
        /// <summary>
        /// X11 pixmap (*.xpm)
        /// </summary>
        FIFXPM		= 23,		/* X11 pixmap (*.xpm) */
        /// <summary>
        /// DirectDraw Surface (*.dds)
        /// </summary>
        FIFDDS		= 24,		/* DirectDraw Surface (*.dds) */
        /// <summary>
        /// Graphics Interchange Format (*.gif)
        /// </summary>
        FIFGIF        = 25,       /* Graphics Interchange Format (*.gif) */
        /// <summary>
        /// High Dynamic Range (*.hdr)
        /// </summary>
        FIFHDR        = 26,    /* High Dynamic Range (*.hdr) */
        /// <summary>
        /// Raw Fax format CCITT G3
        /// </summary>
        FIFFAXG3      = 27,      /* Raw Fax format CCITT G3 */
        /// <summary>
        /// Silicon Graphics SGI bitmap format (*.sgi, *.rgb, *.rgba, *.bw)
        /// </summary>
        FIFSGI        = 28,      /* Silicon Graphics SGI bitmap format (*.sgi, *.rgb, *.rgba, *.bw) */
        ///  OpenEXR (*.exr)
        FIFEXR        = 29,       /* OpenEXR (*.exr) */
        /// <summary>
        /// JPEG-2000 codestream (*j2k, *.j2c)
        /// </summary>
        FIFJ2K        = 30,       /* JPEG-2000 codestream (*j2k, *.j2c) */
        /// <summary>
        /// JPEG-2000 file format (*.jp2)
        /// </summary>
        FIFJP2        = 31,       /* JPEG-2000 file format (*.jp2) */
        /// <summary>
        /// Portable FloatMap (*.pfm)
        /// </summary>
        FIFPFM        = 32,       /* Portable FloatMap (*.pfm) */
        /// <summary>
        /// Macintosh PICT (*.pct, *.pict, *.pic)
        /// </summary>
        FIFPICT       = 33,       /* Macintosh PICT (*.pct, *.pict, *.pic) */
        /// <summary>
        /// RAW camera image (*.3fr, *.arw, *.bay, *.bmq, *.cap, *.cine, *.cr2, *.crw, *.cs1, *.dc2, *.dcr, *.drf, *.dsc, *.dng, *.erf, *.fff, *.ia, *.iiq, *.k25, *.kc2, *.kdc, *.mdc, *.mef, *.mos, *.mrw, *.nef, *.nrw, *.orf, *.pef, *.pxn, *.qtk, *.raf, *.raw, *.rdc, *.rw2, *.rwl, *.rwz, *.sr2, *.srf, *.srw, *.sti, *.x3f)
        /// </summary>
        FIFRAW        = 34,       /* RAW camera image (*.3fr, *.arw, *.bay, *.bmq, *.cap, *.cine, *.cr2, *.crw, *.cs1, *.dc2, *.dcr, *.drf, *.dsc, *.dng, *.erf, *.fff, *.ia, *.iiq, *.k25, *.kc2, *.kdc, *.mdc, *.mef, *.mos, *.mrw, *.nef, *.nrw, *.orf, *.pef, *.pxn, *.qtk, *.raf, *.raw, *.rdc, *.rw2, *.rwl, *.rwz, *.sr2, *.srf, *.srw, *.sti, *.x3f) */
        /// <summary>
        /// Google WebP image format (*.webp)
        /// </summary>
        FIFWEBP       = 35,       /* Google WebP image format (*.webp) */
        /// <summary>
        /// JPEG XR image format (*.jxr, *.wdp, *.hdp)
        /// </summary>
        FIFJXR        = 36		/* JPEG XR image format (*.jxr, *.wdp, *.hdp) */
    };
    /// <summary>The current color depth of a pixel.</summary>
    public enum FreeImageColorType
    {
        /// <summary>Min value is white.</summary>
        FICMINISWHITE  = 0,
        /// <summary>Min value is black.</summary>
        FICMINISBLACK  = 1,
        /// <summary>RGB color.</summary>
        FICRGB		   = 2,
        /// <summary>Color palette.</summary>
        FICPALETTE	   = 3,
        /// <summary>RGB color and alpha.</summary>
        FICRGBALPHA    = 4,
        /// <summary>CMYK.</summary>
        FICCMYK	       = 5
    }
    /// <summary>Available conversion options.</summary>
    public enum FreeImageColorDepth
    {
        /// <summary>Unknown.</summary>
        FICDUNKNOWN            = 0,
        /// <summary>Automatic.</summary>
        FICDAUTO               = 0,
        /// <summary>Convert to a 1-bit image using threshold t = 127.</summary>
        FICD01BPP              = 1,
        /// <summary>Convert to a 1-bit image using dithering.
        /// <para>Floyd &amp; Steinberg error diffusion.</para>
        /// </summary>
        FICD01BPPDITHER        = 1,
        /// <summary>Convert to a 1-bit image using a specific threshold t.
        /// <para>0 &lt;= t &lt;= 255</para></summary>
        FICD01BPPTHRESHOLD     = 3,
        /// <summary>Convert to a 4-bit image.</summary>
        FICD04BPP              = 4,
        /// <summary>Convert to an 8-bit image.</summary>
        FICD08BPP              = 8,
        /// <summary>Convert to a 16-bit image (565 format).</summary>
        FICD16BPP              = 16,
        /// <summary>Convert to a 16-bit image (555 format).</summary>
        FICD16BPP555           = 18,
        /// <summary>Convert to a 24-bit image.</summary>
        FICD24BPP              = 24,
        /// <summary>Convert to a 32-bit image.</summary>
        FICD32BPP              = 32,
        /// <summary>Reorder the palette colors.</summary>
        FICDREORDERPALETTE     = 1024,
        /// <summary>Force grayscale.</summary>
        FICDFORCEGREYSCALE     = 2048,
        /// <summary>Color mask.</summary>
        FICDCOLORMASK          = 61
    }
    /// <summary>FIT Representation. <para/>
    /// Defines the format of a bitmap. FIT_UNKNOWN means that the type is unknown by FreeImage.
    /// In this case, FreeImage_GetImageType returns FIT_UNKNOWN while
    /// FreeImage_GetFIFFromFilename/FreeImage_GetFileType return FIF_UNKNOWN.
    /// </summary>
    public enum FreeImageType
    {
        ///<summary>Unknown type</summary>
        FITUNKNOWN = 0,
        ///<summary>Standard image			: 1-, 4-, 8-, 16-, 24-, 32-bit</summary>
        FITBITMAP	= 1,
        ///<summary>Array of unsigned short	: unsigned 16-bit</summary>
        FITUINT16	= 2,
        ///<summary>Array of short			: signed 16-bit</summary>
        FITINT16	= 3,
        ///<summary>Array of unsigned long	: unsigned 32-bit</summary>
        FITUINT32	= 4,
        ///<summary>Array of long				: signed 32-bit</summary>
        FITINT32	= 5,
        ///<summary>Array of float			: 32-bit IEEE floating point</summary>
        FITFLOAT	= 6,
        ///<summary>Array of double			: 64-bit IEEE floating point</summary>
        FITDOUBLE	= 7,
        ///<summary>Array of FICOMPLEX		: 2 x 64-bit IEEE floating point</summary>
        FITCOMPLEX  = 8,
        ///<summary>48-bit RGB image			: 3 x 16-bit</summary>
        FITRGB16	= 9,
        ///<summary>64-bit RGBA image			: 4 x 16-bit</summary>
        FITRGBA16	= 10,
        ///<summary>96-bit RGB float image	: 3 x 32-bit IEEE floating point</summary>
        FITRGBF		= 11,
        ///<summary>128-bit RGBA float image	: 4 x 32-bit IEEE floating point</summary>
        FITRGBAF	= 12
    }
    /// <summary>Flags for saving.</summary>
    public enum FreeImageSaveFlags
    {
        /// <summary>Default save options.</summary>
        DEFAULT					   = 0,
        /// <summary>BMP Save the bitmap in the recommended RLE format.
        /// <para>This flag has no effect for bitmap loading.</para>
        /// </summary>
        BMPSAVERLE					= 1,
        /// <summary>EXR saving. Store the image as floating-point data (HALF or FLOAT)</summary>
        EXRFLOAT					= 1,
        /// <summary>EXR saving. Store the image as non-compressed data.</summary>
        EXRNONE						= 2,
        /// <summary>EXR saving. Store the image as ZIP compressed data.</summary>
        EXRZIP						= 4,
        /// <summary>EXR saving. Store the image as PIZ compressed data.</summary>
        EXRPIZ						= 8,
        /// <summary>EXR saving. Store the image as PXR24 compressed data.</summary>
        EXRPXR24					= 16,
        /// <summary>EXR saving. Store the image as B44 compressed data.</summary>
        EXRB44						= 32,
        /// <summary>EXR saving. Store the image as LC compressed data.</summary>
        EXRLC						= 64,
        /// <summary>Save with superb JPEG quality.</summary>
        JPEGQUALITYSUPERB			= 128,
        /// <summary>Save with good quality (75% JPEG quality - default option)</summary>
        JPEGQUALITYGOOD				= 256,
        /// <summary>Save with normal quality (50% JPEG quality)</summary>
        JPEGQUALITYNORMAL			= 512,
        /// <summary>Save with average quality (25% JPEG quality)</summary>
        JPEGQUALITYAVERAGE			= 1024,
        /// <summary>Save with bad quality (10% JPEG quality)</summary>
        JPEGQUALITYBAD				= 2048,
        /// <summary>Save as a progressive-JPEG (use | to combine with other save flags)</summary>
        JPEGPROGRESSIVE				= 8192,
        /// <summary>Save with high 4x1 chroma subsampling (4:1:1 chroma subsampling). Most commonly used in 8 bits/channel</summary>
        JPEGSUBSAMPLING411			= 4096,
        /// <summary>Save with medium 2x2 medium chroma subsampling (4:2:0 chroma subsampling), when using 2x2 or 4x1 in 12 bits/channel</summary>
        JPEGSUBSAMPLING420			= 16384,
        /// <summary>Save with low 2x1 chroma subsampling (4:2:2 chroma subsampling). Most commonly used in 12 bits/channel</summary>
        JPEGSUBSAMPLING422			= 32768,
        /// <summary>Save with no chroma subsampling (4:4:4 chroma subsampling, default option)</summary>
        JPEGSUBSAMPLING444			= 65536,
        /// <summary>On saving, compute optimal Huffman coding tables (can reduce a few percent of file size)</summary>
        JPEGOPTIMIZE				= 131072,
        /// <summary>Save basic JPEG, without metadata or any markers</summary>
        JPEGBASELINE				= 262144,
        /// <summary>Save using ZLib level 1 compression flag. Default value is 6. Only works for saving PSD, PNG, TIFF files</summary>
        PNGZBESTSPEED               = 0x0001,
        /// <summary>Save using ZLib level 6 compression flag (default value is 6). Only works for saving PSD, PNG, TIFF files</summary>
        PNGZDEFAULTCOMPRESSION      = 0x0006,
        /// <summary>Save using ZLib level 9 compression flag. Default value is 6. Only works for saving PSD, PNG, TIFF files</summary>
        PNGZBESTCOMPRESSION         = 0x0009,
        /// <summary>Save without ZLib compression. Only works for saving PSD, PNG, TIFF files</summary>
        PNGZNOCOMPRESSION           = 256,
        /// <summary>Save using Adam7 interlacing for PNG. Only works for saving PNG files</summary>
        PNGINTERLACED				= 512,
        /// <summary>Save data as an ASCII PNM file.</summary>
        PNMSAVEASCII				= 1,
        /// <summary>Store tags for separated CMYK.</summary>
        TIFFCMYK					= 1,
        /// <summary>Save using PackBits compression.</summary>
        TIFFPACKBITS				= 256,
        /// <summary>Save using DEFLATE (a.k.a. ZLIB) compression.</summary>
        TIFFDEFLATE					= 512,
        /// <summary>Save using ADOBE DEFLATE compression.</summary>
        TIFFADOBEDEFLATE			= 1024,
        /// <summary>Save without any compression.</summary>
        TIFFNONE					= 2048,
        /// <summary>Save using CCITT Group 3 fax encoding.</summary>
        TIFFCCITTFAX3				= 4096,
        /// <summary>Save using CCITT Group 4 fax encoding.</summary>
        TIFFCCITTFAX4				= 8192,
        /// <summary>Save using LZW compression.</summary>
        TIFFLZW						= 16384,
        /// <summary>Save using JPEG compression.</summary>
        TIFFJPEG					= 32768
    }

    /// <summary>Flags for the filters that may be used with rescaling</summary>
    public enum FreeImageFilter
    {
        /// <summary>Box, pulse, Fourier window, 1st order (constant) b-spline</summary>
        FILTER_BOX        = 0,
        /// <summary>
        /// Each filter value is a fixed integer passed across to the native rescale call, so the
        /// numbers must not be reordered or renumbered; only FILTER_BOX carries a description, and
        /// the rest go by their names alone.
        /// </summary>
        FILTER_BICUBIC    = 1,
        /// <summary>
        /// Bilinear is 2 and bicubic is 1, so the numeric order does not follow filter cost or
        /// quality; code that compares these values with &lt; or &gt; to pick a "better" filter
        /// will get the wrong answer.
        /// </summary>
        FILTER_BILINEAR   = 2,
        /// <summary>
        /// Value 3 is the B-spline filter; like the others, it must keep this exact number because
        /// the native library reads the integer, not the name.
        /// </summary>
        FILTER_BSPLINE    = 3,
        /// <summary>
        /// Value 4 is the Catmull-Rom filter; it sits between B-spline and Lanczos only by number,
        /// and the numbers must stay as they are.
        /// </summary>
        FILTER_CATMULLROM = 4,
        /// <summary>
        /// Lanczos3 is 5, the highest value in this enum; any range check on a filter argument must
        /// accept 0 through 5 inclusive.
        /// </summary>
        FILTER_LANCZOS3   = 5
    }

    /// <summary>
    /// Type of quantization algorithm to use with color conversion.
    /// </summary>
    public enum FreeImageQuantize
    {
        /// <summary>Wu Spatial Color Quantizer (1992)</summary>
        FIQWUQUANT = 0,
        /// <summary>Dekker "Kohonen neural network" quantizer</summary>
        FIQNNQUANT = 1
    }
    /// <summary>
    /// The dithering algorithm to use.
    /// </summary>
    public enum FreeImageDither
    {
        /// <summary>Floyd &amp; Steinberg error diffusion</summary>
        FIDFS = 0,
        /// <summary>Bayer ordered dispersed dot dithering (order 2 dithering matrix)</summary>
        FIDBAYER4x4 = 1,
        /// <summary>Bayer ordered dispersed dot dithering (order 3 dithering matrix)</summary>
        FIDBAYER8x8 = 2,
        /// <summary>Ordered clustered dot dithering (order 3 - 6x6 matrix)</summary>
        FIDCLUSTER6x6 = 3,
        /// <summary>Ordered clustered dot dithering (order 4 - 8x8 matrix)</summary>
        FIDCLUSTER8x8 = 4,
        /// <summary>Ordered clustered dot dithering (order 8 - 16x16 matrix)</summary>
        FIDCLUSTER16x16 = 5,
        /// <summary>Bayer ordered dispersed dot dithering (order 4 dithering matrix)</summary>
        FIDBAYER16x16 = 6
    }
    /// <summary>
    /// Types of intermediate data that can be read from a file for a given metadata model
    /// </summary>
    public enum FreeImageMDType
    {
        /// <summary>placeholder</summary>
        FIDTNOTYPE = 0,
        /// <summary>8-bit unsigned integer</summary>
        FIDTBYTE,
        /// <summary>8-bit bytes w/0-termination</summary>
        FIDTASCII,
        /// <summary>16-bit unsigned integer</summary>
        FIDTSHORT,
        /// <summary>32-bit unsigned integer</summary>
        FIDTLONG,
        /// <summary>64-bit unsigned fraction</summary>
        FIDTRATIONAL,
        /// <summary>8-bit signed integer</summary>
        FIDTSBYTE,
        /// <summary>8-bit untyped data</summary>
        FIDTUNDEFINED,
        /// <summary>16-bit signed integer</summary>
        FIDTSSHORT,
        /// <summary>32-bit signed integer</summary>
        FIDTSLONG,
        /// <summary>64-bit signed fraction</summary>
        FIDTSRATIONAL,
        /// <summary>32-bit IEEE floating point</summary>
        FIDTFLOAT,
        /// <summary>64-bit IEEE floating point</summary>
        FIDTDOUBLE,
        /// <summary>32-bit unsigned integer (offset)</summary>
        FIDTIFD,
        /// <summary>32-bit RGBQUAD</summary>
        FIDTPALETTE
    }
    /// <summary>
    /// Models and types of metadata
    /// </summary>
    public enum FreeImageMDModel
    {
        /// <summary>
        /// NODATA is -1, below every real model, so a loop from 0 to FIMDCUSTOM covers all real
        /// metadata models and skips it.
        /// </summary>
        FIMDNODATA = -1,
        /// <summary>
        /// The models run from 0 to 10 with no gaps, so each value can be used directly as an index
        /// into an array of 11 entries.
        /// </summary>
        FIMDCOMMENTS = 0,   // single comment or keywords
        /// <summary>
        /// Exif data is split across MAIN, EXIF, GPS, MAKERNOTE and INTEROP (1 to 5); reading every
        /// Exif tag means querying all five models.
        /// </summary>
        FIMDEXIFMAIN = 1,   // Exif-TIFF metadata
        FIMDEXIFEXIF = 2,   // Exif-specific metadata
        FIMDEXIFGPS = 3,   // Exif GPS metadata
        FIMDEXIFMAKERNOTE = 4,  // Exif maker note metadata
        FIMDEXIFINTEROP = 5,    // Exif interoperability metadata
        /// <summary>
        /// IPTC and XMP, like the Exif models above, are the metadata groups that the
        /// FreeImageFormat summary says JPEG can both load and save.
        /// </summary>
        FIMDIPTC = 6,   // IPTC/NAA metadata
        FIMDXMP = 7,   // Abobe XMP metadata
        FIMDGEOTIFF = 8,    // GeoTIFF metadata
        FIMDANIMATION = 9,    // Animation metadata
        /// <summary>
        /// CUSTOM is the last value at 10; if a new model is added after it, any code that loops up
        /// to or sizes arrays by FIMDCUSTOM must change too.
        /// </summary>
        FIMDCUSTOM = 10    // Used to attach other metadata types to a dib
    }
}
