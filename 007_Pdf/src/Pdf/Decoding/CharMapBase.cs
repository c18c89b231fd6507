namespace Pdf.Decoding
{
  /// <summary>
  /// Character map infrastructure
  /// </summary>
  internal interface CharMapBase
  {
    /// <summary>
    /// Arrays are passed in, so results land in buffers the caller allocates.
    /// </summary>
    bool DecodeBlock(int p0, int p1, int p2, char[] p3, avu.GlyphInfo[] p4);
  }
}
