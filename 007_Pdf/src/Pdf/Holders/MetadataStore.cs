/*
 * Contract that holds one stream through a matching getter and setter pair.
 */
using System.IO;
using System.Security.Cryptography;

namespace Pdf.Holders
{
  internal interface MetadataStore
  {
    System.IO.Stream GetStream();

    void SetStream(System.IO.Stream p0);
  }
}
