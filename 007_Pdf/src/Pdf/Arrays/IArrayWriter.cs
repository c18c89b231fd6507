/*
 * Contract with two WriteData overloads: two byte arrays with two integers, or packages with an
 * integer array and a count.
 */
using System.Drawing.Text;

namespace Pdf.Arrays
{
  internal interface IArrayWriter
  {
    void WriteData(byte[] p0, byte[] p1, int p2, int p3);

    void WriteData(App.Documents.PackageBase[] p0, int[] p1, int p2);
  }
}
