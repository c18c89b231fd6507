/*
 * Single-method contract that takes one string through WriteRaw.
 */
namespace Pdf.RawWriting
{
  internal interface IRawWriter
  {
    void WriteRaw(string p0);
  }
}
