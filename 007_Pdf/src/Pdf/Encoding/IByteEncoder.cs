/*
 * Contract that turns strings or single chars into bytes and bytes back into strings, each call
 * taking an extra string argument.
 */
using System.Security.Cryptography;

namespace Pdf.Encoding
{
  internal interface IByteEncoder
  {
    byte[] Encode(string p0, string p1);

    byte[] Encode(char p0, string p1);

    string Decode(byte[] p0, string p1);
  }
}
