/*
 * Names output targets for an image, from File at 0 to Database at 6.
 */
namespace CyraNia.Shared.Common
{
  public enum ICImageOutputType
  {
    File,
    ByteArray,
    MemoryStream,
    Base64,
    Bitmap,
    FTP,
    Database,
  }
}
