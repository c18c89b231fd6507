using System.Collections;

namespace Pdf.ImageProviders
{
  /// <summary>
  /// Factory to work with image sources
  /// </summary>
  internal interface IImageProvider
  {
    /// <summary>
    /// Receives the target document, so a provider can consult it while building the image.
    /// </summary>
    ant.Bitmap2 GetImage(string p0, System.Collections.Hashtable p1, App.Styles.TextStyle p2, Pdf.Document3.IContentDocument p3);
  }
}
