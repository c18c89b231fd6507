/*
 * Contract that processes an image with a hashtable, a text style and a document, and returns a
 * success flag.
 */
namespace Pdf.ImageProcessing
{
  internal interface IImageProcessor
  {
    bool Process(ant.Bitmap2 img, System.Collections.Hashtable h, App.Styles.TextStyle cprops, Pdf.Document3.IContentDocument doc);
  }
}
