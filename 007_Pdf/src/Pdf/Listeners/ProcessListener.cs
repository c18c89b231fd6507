namespace Pdf.Listeners
{
  /// <summary>
  /// Processing parser listener contract
  /// </summary>
  internal interface ProcessListener
  {
    /// <summary>
    /// Counterpart of IElement.Process; every IContentDocument is also such a listener.
    /// </summary>
    bool Add(Pdf.Chunks.IElement p0);
  }
}
