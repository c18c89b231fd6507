/*
 * Names save targets: file system at 0, byte array, or memory stream.
 */
namespace CyraNia.Shared.ImgEdit
{
  public enum ICImageSaveOutputType
  {
    FileSystem,
    ByteArray,
    MemoryStream,
  }
}
