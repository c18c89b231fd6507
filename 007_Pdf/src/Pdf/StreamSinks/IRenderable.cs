/*
 * Data-sink contract that adds SaveTo for a stream; listing IDocumentPart again changes nothing,
 * since IDataSink already extends it.
 */
using System.IO;

namespace Pdf.StreamSinks
{
  internal interface IRenderable : Pdf.Streams.IDataSink, anz.IDocumentPart
  {
    void SaveTo(System.IO.Stream p0);
  }
}
