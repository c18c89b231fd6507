using System.ComponentModel;

namespace Scanning.Compression
{
  /// <summary>
  /// Supported compression codecs
  /// </summary>
  internal enum CompressionType : int
  {
    /// <summary>
    /// Modified Huffman compression codec
    /// </summary>
    [Description("CCITT3")]
    Ccitt3 = 2,

    /// <summary>
    /// Modified Read encoding ("Group 4")
    /// </summary>
    [Description("CCITT4")]
    Ccitt4 = 3,

    /// <summary>
    /// Values start at 2; 0 and 1 are not members, so default(CompressionType) has no name.
    /// </summary>
    [Description("LZW")]
    Lzw = 4,

    /// <summary>	
    /// Run Length 
    /// </summary>
    [Description("RLE")]
    Rle = 5,

    /// <summary>
    /// Zip/inflate encoding
    /// </summary>
    [Description("ZIP")]
    Zip = 6,
  }
}
