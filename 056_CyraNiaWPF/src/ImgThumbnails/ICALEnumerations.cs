using System;
using System.Text;

namespace CyraNia.WPF.ImgThumbnails
{
    /// <summary>
    /// The available image types that can be loaded and saved with this control.  Any loaded image
    /// will automatically set the BitmapType property to the format type unless it does not support it.
    /// </summary>
    public enum ICImageFormat
    {
        /// <summary>
        /// Unknown file type.
        /// </summary>
        UNKNOWN     = -1,

        /// <summary>
        /// Microsoft Windows bitmap.
        /// </summary>
        BMP	        =  0,	//  Windows or OS/2 Bitmap File (*.BMP)

        /// <summary>
        /// Microsoft Windows icon.
        /// </summary>
        ICO         =  1,	//  Windows Icon (*.ICO)

        /// <summary>
        /// Independent JPEG Group.
        /// </summary>
        JPEG        =  2,	//  Independent JPEG Group (*.JPG)

        /// <summary>
        /// JPEG Network Graphics.
        /// </summary>
        JNG         =  3,	//  JPEG Network Graphics (*.JNG)

        /// <summary>
        /// Koala image.
        /// </summary>
        KOALA       =  4,	//  Commodore 64 Koala File (*.KOA)

        /// <summary>
        /// Amiga IFF image.
        /// </summary>
        LBM         =  5,	//  Amiga IFF (*.IFF, *.LBM)
        
        /// <summary>
        /// Amiga IFF image.
        /// </summary>
        IFF         = LBM,
        
        /// <summary>
        /// Multiple-image Network Graphics.
        /// </summary>
        MNG         =  6,	//  Multiple Network Graphics (*.MNG)

        /// <summary>
        /// Portable bitmap ASCII.
        /// </summary>
        PBM         =  7,	//  Portable Bitmap ASCII (*.PBM)

        /// <summary>
        /// Portable bitmap binary.
        /// </summary>
        PBMRAW      =  8,	//  Portable Bitmap Binary (*.PBM)

        /// <summary>
        /// Kodak PhotoCD.
        /// </summary>
        PCD         =  9,	//  Kodak PhotoCD (*.PCD)

        /// <summary>
        /// Zsoft Paintbrush.
        /// </summary>
        PCX         =  10,	//  Zsoft Paintbrush (*.PCX)

        /// <summary>
        /// Portable graymap ASCII.
        /// </summary>
        PGM         =  11,	//  Portable Graymap Ascii (*.PGM)

        /// <summary>
        /// Portable graymap binary.
        /// </summary>
        PGMRAW      =  12,	//  Portable Graymap Binary (*.PGM)

        /// <summary>
        /// Portable Network Graphics.
        /// </summary>
        PNG         =  13,	//  Portable Network Graphics (*.PNG)

        /// <summary>
        /// Portable pixmap ASCII.
        /// </summary>
        PPM         =  14,	//  Portable Pixelmap Ascii (*.PPM)

        /// <summary>
        /// Portable pixmap binary.
        /// </summary>
        PPMRAW      =  15,	//  Portable Pixelmap Binary (*.PPM)

        /// <summary>
        /// Sun raster image.
        /// </summary>
        RAS         =  16,	//  Sun Raster File (*.RAS)

        /// <summary>
        /// Truevision Targa.
        /// </summary>
        TARGA       =  17,	//  Truevision Graphics (*.TGA)

        /// <summary>
        /// Tagged image file.
        /// </summary>
        TIFF        =  18,	//  TIFF File  (*.TIF)

        /// <summary>
        /// Wireless Bitmap.
        /// </summary>
        WBMP        =  19,	//  Wireless Bitmap (*.WAP)

        /// <summary>
        /// Adobe Photoshop.
        /// </summary>
        PSD         =  20,	//  Adobe Photoshop File (*.PSD)

        /// <summary>
        /// Dr. Safety bitmap.
        /// </summary>
        CUT         =  21,	//  Dr. Safety CUT File (*.CUT)

        /// <summary>
        /// X bitmap.
        /// </summary>
        XBM         =  22,	//  X11 Bitmap File (Unix) (*.XBM)

        /// <summary>
        /// X pixmap.
        /// </summary>
        XPM         =  23,	//  X11 Pixmap File (*.XPM)

        /// <summary>
        /// DirectDraw surface.
        /// </summary>
        DDS         =  24,	//  DirectDraw Surface (*.DDS)

        /// <summary>
        /// Compuserve image.
        /// </summary>
        GIF         =  25,	//  Compuserve File Type (*.GIF)

        /// <summary>
        /// High Dynamic Range (HDR) image.
        /// </summary>
        HDR         =  26,	//  High Dynamic Range Images (*.HDR)

        /// <summary>
        /// CCITT Group 3 fax image.
        /// </summary>
        FAXG3       =	27, //  CCITT Group 3 fax file (*.G3)

        /// <summary>
        /// Silicon Graphics image.
        /// </summary>
        SGI         =	28, //  Silicon Graphics file (*.SGI, *.RGB, *.RGBA, *.BW)

        /// <summary>
        /// OpenEXR image file.
        /// </summary>
        EXR         =	29, //  OpenEXR file (*.EXR)

        /// <summary>
        /// JPEG-2000 codestream.
        /// </summary>
        J2K         =  30,	//  JPEG-2000 codestream file (*.J2K)

        /// <summary>
        /// JPEG-2000 file format.
        /// </summary>
        JP2         =  31,	//  JPEG-2000 file format (*.JP2)

        /// <summary>
        /// Portable FloatMap.
        /// </summary>
        PFM         = 32,	//  Portable FloatMap (*.PFM)

        /// <summary>
        /// Portable Document Format (PDF).
        /// </summary>
        PDF = 40, //  Portable Document Format (*.PDF)

        /// <summary>
        /// Xml Paper Specification
        /// </summary>
        XPS = 41,

        /// <summary>
        /// Windows Meta File
        /// </summary>
        WMF = 42
    }

    /// <summary>
    /// This controls the compression method used when loading or saving an image.
    /// </summary>
    public enum ICPritaRiaression
    {
        /// <summary>
        /// Unknown compression.
        /// </summary>
        UNKNOWN		= -1,

        /// <summary>
        /// Save with the file's default compression (the best for the file).
        /// </summary>
        DEFAULT		= 0,        //  Save with the file's default compression (the best for the file)

        /// <summary>
        /// Save without compression.
        /// </summary>
        NONE		= 1,        //  save without compression

        /// <summary>
        /// Use Run Length Encoding.  Only valid for BMP, PSD, TARGA.
        /// </summary>
        RLE		= 2,        //  Use Run Length Encoding.  Only valid for BMP, PSD, TARGA.

        /// <summary>
        /// Use CCITT fax compression with decoding along the X axis..  Only valid for TIFF.
        /// </summary>
        CCITT3		                = 3,    //  Use CCITT fax compression with decoding along the X axis..  Only valid for TIFF.

        /// <summary>
        /// Use CCITT fax compression with two dimensional decoding.  Only valid for TIFF.
        /// </summary>
        CCITT4		                = 4,    //  Use CCITT fax compression with two dimensional decoding.  Only valid for TIFF.

        /// <summary>
        /// Use Lemple-Ziv Welch compression.  Only valid for TIFF.
        /// </summary>
        LZW			= 5,        //  Use Lemple-Ziv Welch compression.  Only valid for TIFF.

        /// <summary>
        /// Use JPEG compression.  Only valid for TIFF.
        /// </summary>
        OJPEG		= 6,        //  Use JPEG compression.  Only valid for TIFF.

        /// <summary>
        /// Use JPEG compression.
        /// </summary>
        JPEG			= 7, //	Use JPEG compression.
    }
}
