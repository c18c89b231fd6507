namespace Pdf.ListChunks
{
  /// <summary>
  /// Content element parsed content append contract
  /// </summary>
  internal interface IListChunk : Pdf.Chunks.IElement
  {
    /// <summary>
    /// Takes object, so any value type passed here is boxed.
    /// </summary>
    bool Add(object p0);
  }
}
