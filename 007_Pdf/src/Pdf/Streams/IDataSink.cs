/*
 * Document-part contract set up with an output stream, a package context, and visibility and
 * enabled flags.
 */
using System.IO;

namespace Pdf.Streams
{
  internal interface IDataSink : anz.IDocumentPart
  {
    void SetOutputStream(System.IO.Stream p0);
    void SetContainer(Output.Package.PackageContext p0);
    void SetVisible(bool p0);
    void SetEnabled(bool p0);
  }
}
