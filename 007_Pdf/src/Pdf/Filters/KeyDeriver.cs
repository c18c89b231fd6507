/*
 * Contract that reports an integer filter type and derives a key from a license token and bytes.
 */
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace Pdf.Filters
{
  internal interface KeyDeriver
  {
    int GetFilterType();

    byte[] DeriveKey(Licensing.LicenseToken p0, byte[] p1);
  }
}
