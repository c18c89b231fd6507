using System;

namespace CyraNia.WPF.ImgThumbnails
{
    /// <summary>
    /// The compression used when saving an OpenEXR image file.
    /// </summary>
    public enum ICEXRImageFlags
	{
        /*
         * Flags can be any combination of:
         */
        EXRFLOAT	    = 0x0001,	/* load as float data */
        /// <summary>
        /// Values are single bits so they can be combined with bitwise OR, e.g. EXRFLOAT | EXRZIP =
        /// 0x0005.
        /// </summary>
        EXRNONE	        = 0x0002,	/* save with no compression */
        EXRZIP		    = 0x0004,	/* save with ZLIB compression */
        EXRPIZ		    = 0x0008,	/* save with PIZ compression */
        EXRPXR24	    = 0x0010,	/* save with Pixar 24-bit float compression */
        EXRB44		    = 0x0020,	/* save with B44 lossy float compression */
        EXRLC			= 0x0040	/* save with B44 + uniform lossless tile compr. */
    }
}
