using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Writer;

namespace CyraNia.Imaging {
  /// <summary>
  /// PDF: pages rendered through PDFium, written and their text read through PdfPig.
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
    /// Page pictures of a PDF at PDFViewDPISize, rendered by PDFium on white (PDFPassword opens a
    /// protected one).
    /// </summary>
    private List<Bitmap> RenderPdf(byte[] data) {
      List<Bitmap> pictures = new List<Bitmap>();
      int dpi = (int)m_PDFViewDPISize;
      GCHandle pinned = GCHandle.Alloc(data, GCHandleType.Pinned);
      lock (m_Locker) {
        try {
          Pdfium.FPDF_InitLibrary();
          IntPtr document = Pdfium.FPDF_LoadMemDocument(pinned.AddrOfPinnedObject(), data.Length, string.IsNullOrEmpty(m_PDFPassword) ? null : m_PDFPassword);
          if (document == IntPtr.Zero) {
            throw new InvalidDataException("The PDF cannot be opened (error " + Pdfium.FPDF_GetLastError() + ").");
          }
          try {
            for (int i = 0; i < Pdfium.FPDF_GetPageCount(document); i++) {
              pictures.Add(RenderPdfPage(document, i, dpi));
            }
          }
          finally {
            Pdfium.FPDF_CloseDocument(document);
          }
        }
        finally {
          pinned.Free();
        }
      }
      return pictures;
    }

    private static Bitmap RenderPdfPage(IntPtr document, int index, int dpi) {
      IntPtr page = Pdfium.FPDF_LoadPage(document, index);
      try {
        int width = (int)Math.Round(Pdfium.FPDF_GetPageWidth(page) * dpi / 72);
        int height = (int)Math.Round(Pdfium.FPDF_GetPageHeight(page) * dpi / 72);
        IntPtr rendered = Pdfium.FPDFBitmap_Create(width, height, 1);
        try {
          Pdfium.FPDFBitmap_FillRect(rendered, 0, 0, width, height, 0xFFFFFFFF);
          Pdfium.FPDF_RenderPageBitmap(rendered, page, 0, 0, width, height, 0, 0x01);
          IntPtr buffer = Pdfium.FPDFBitmap_GetBuffer(rendered);
          int stride = Pdfium.FPDFBitmap_GetStride(rendered);
          byte[] pixels = new byte[width * height * 4];
          for (int y = 0; y < height; y++) {
            Marshal.Copy(buffer + y * stride, pixels, y * width * 4, width * 4);
          }
          Bitmap picture = new Bitmap(width, height, PixelFormat.Format32bppArgb);
          picture.SetResolution(dpi, dpi);
          WritePixels(picture, pixels);
          return picture;
        }
        finally {
          Pdfium.FPDFBitmap_Destroy(rendered);
        }
      }
      finally {
        Pdfium.FPDF_ClosePage(page);
      }
    }

    /// <summary>
    /// The PDFium calls the rendering takes (bblanchon.PDFium.Linux).
    /// </summary>
    private static class Pdfium {
      private const string Library = "pdfium";
      [DllImport(Library)] public static extern void FPDF_InitLibrary();
      [DllImport(Library)] public static extern IntPtr FPDF_LoadMemDocument(IntPtr data, int size, string password);
      [DllImport(Library)] public static extern uint FPDF_GetLastError();
      [DllImport(Library)] public static extern void FPDF_CloseDocument(IntPtr document);
      [DllImport(Library)] public static extern int FPDF_GetPageCount(IntPtr document);
      [DllImport(Library)] public static extern IntPtr FPDF_LoadPage(IntPtr document, int index);
      [DllImport(Library)] public static extern void FPDF_ClosePage(IntPtr page);
      [DllImport(Library)] public static extern double FPDF_GetPageWidth(IntPtr page);
      [DllImport(Library)] public static extern double FPDF_GetPageHeight(IntPtr page);
      [DllImport(Library)] public static extern IntPtr FPDFBitmap_Create(int width, int height, int alpha);
      [DllImport(Library)] public static extern void FPDFBitmap_FillRect(IntPtr bitmap, int left, int top, int width, int height, uint color);
      [DllImport(Library)] public static extern void FPDF_RenderPageBitmap(IntPtr bitmap, IntPtr page, int x, int y, int width, int height, int rotate, int flags);
      [DllImport(Library)] public static extern IntPtr FPDFBitmap_GetBuffer(IntPtr bitmap);
      [DllImport(Library)] public static extern int FPDFBitmap_GetStride(IntPtr bitmap);
      [DllImport(Library)] public static extern void FPDFBitmap_Destroy(IntPtr bitmap);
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
