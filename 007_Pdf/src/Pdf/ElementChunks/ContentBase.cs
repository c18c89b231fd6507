/*
 * Extends the element contract with a settable completion flag and a content flush.
 */
namespace Pdf.ElementChunks
{
  internal interface ContentBase : Pdf.Chunks.IElement
  {
    bool ElementComplete { get; set; }
    void FlushContent();
  }
}
