/*
 * Single-method contract for any object that can return its content as a byte array.
 */
namespace Pdf.Bytes
{
  internal interface IByteSource
  {
    byte[] GetBytes();
  }
}
