namespace CyraNia.Imaging
{
  /// <summary>
  /// The annotations of an image's pages kept beside the image file: ICImageManager names that
  /// file after the image path plus this extension ("scan.tif" gives "scan.tif.xml"), as the
  /// page annotation collections are XML data contracts.
  /// </summary>
  public static class ICPageAnnotation
  {
    public const string DefaultEmbeddedExtension = "xml";
  }
}
