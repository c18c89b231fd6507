using System;

namespace CyraNia.Blazor.ImgEdit
{
    /// <summary>
    /// Image save output type.
    /// </summary>
    [Obsolete("This enumeration is obsolete and not in use anymore. Please use the ICImageOutputType instead.")]
    public enum ICImageSaveOutputType
    {
        /// <summary>
        /// Image could be placed in a desktop windows file system
        /// </summary>
        FileSystem,
        /// <summary>
        /// Image could be represented as a BASE-64 byte array string
        /// </summary>
        ByteArray,
        /// <summary>
        /// Image could be preserved in a memory stream
        /// </summary>
        MemoryStream,
    }
}
