using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Writer;

namespace CyraNia.Imaging {
  /// <summary>
  /// PDF: pages written and their text read through PdfPig.
  /// </summary>
  public partial class ICImageManager {

    /// <summary>
    /// The PDF a loaded image came from; its text is read from here.
    /// </summary>
    private byte[] m_PdfSource;

    private static bool IsPdf(byte[] data) {
      return data != null && data.Length > 4 && data[0] == '%' && data[1] == 'P' && data[2] == 'D' && data[3] == 'F';
    }

    /// <summary>
    /// Page pictures of a PDF at PDFViewDPISize.
    /// </summary>
    private List<Bitmap> RenderPdf(byte[] data) {
      throw new NotSupportedException("PDF pages cannot be rendered as images here.");
    }

    /// <summary>
    /// A PDF with one page per picture, each page the picture's size at its resolution.
    /// </summary>
    private static byte[] EncodePdf(List<Bitmap> pictures) {
      PdfDocumentBuilder builder = new PdfDocumentBuilder();
      foreach (Bitmap picture in pictures) {
        double width = picture.Width * 72.0 / picture.HorizontalResolution;
        double height = picture.Height * 72.0 / picture.VerticalResolution;
        PdfPageBuilder page = builder.AddPage(width, height);
        page.AddPng(ToPng(picture), new PdfRectangle(0, 0, width, height));
      }
      return builder.Build();
    }
  }
}
