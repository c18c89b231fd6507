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
using CyraNia.Shared.ImgEdit;
using PdfSharp.Pdf.IO;
using PdfSharp.Pdf.Security;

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
    /// Page pictures of a PDF at PDFViewDPISize, rendered by PDFium on white (PDFPassword, else the
    /// password of PDFSecurity that 053's ImgEdit hands on with each load, opens a protected one).
    /// </summary>
    private List<Bitmap> RenderPdf(byte[] data) {
      List<Bitmap> pictures = new List<Bitmap>();
      int dpi = (int)m_PDFViewDPISize;
      string password = !string.IsNullOrEmpty(m_PDFPassword) ? m_PDFPassword : PDFSecurity != null ? PDFSecurity.PDFPassword : null;
      GCHandle pinned = GCHandle.Alloc(data, GCHandleType.Pinned);
      lock (m_Locker) {
        try {
          Pdfium.FPDF_InitLibrary();
          IntPtr document = Pdfium.FPDF_LoadMemDocument(pinned.AddrOfPinnedObject(), data.Length, string.IsNullOrEmpty(password) ? null : password);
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
    /// A PDF with one page per picture, each page the picture's size at its resolution: PDF/A-1b
    /// when SavePDFAsPDFA is set (pages without transparency), with an invisible text layer of
    /// each page's word list when SavePDFAsSearchable is set, encrypted as PDFSecurity asks.
    /// </summary>
    private byte[] EncodePdf(List<Bitmap> pictures, List<int> pages) {
      PdfDocumentBuilder builder = new PdfDocumentBuilder();
      builder.ArchiveStandard = m_SavePDFAsPDFA ? PdfAStandard.A1B : PdfAStandard.None;
      PdfDocumentBuilder.AddedFont font = null;
      for (int i = 0; i < pictures.Count; i++) {
        Bitmap picture = pictures[i];
        double scaleX = 72.0 / picture.HorizontalResolution, scaleY = 72.0 / picture.VerticalResolution;
        double width = picture.Width * scaleX;
        double height = picture.Height * scaleY;
        PdfPageBuilder page = builder.AddPage(width, height);
        using (Bitmap opaque = m_SavePDFAsPDFA ? new Bitmap(picture.Width, picture.Height, PixelFormat.Format24bppRgb) : null) {
          if (opaque != null) {
            // Flattened onto white: transparent pixels would turn black in a plain RGB copy.
            using (Graphics g = Graphics.FromImage(opaque)) {
              g.Clear(Color.White);
              g.DrawImage(picture, new Rectangle(0, 0, picture.Width, picture.Height));
            }
          }
          page.AddPng(ToPng(opaque ?? picture), new PdfRectangle(0, 0, width, height));
        }
        ICImageWordList words = m_ICImage.ImagePages[pages[i]].PageWordList;
        if (m_SavePDFAsSearchable && words != null && words.ICImageWordItems.Count > 0) {
          font = font ?? builder.AddTrueTypeFont(File.ReadAllBytes(TextLayerFont));
          page.SetTextRenderingMode(TextRenderingMode.Neither);
          foreach (ICImageWordItem word in words.ICImageWordItems.Where(w => w.Width > 0 && w.Height > 0)) {
            page.AddText(word.Word, Math.Max(1, word.Height * scaleY), new PdfPoint(word.X * scaleX, height - (word.Y + word.Height) * scaleY), font);
          }
          // Words with no box (OCR's) in reading order: each text line below the one before, from
          // the top, its words one after another, in a size that keeps the line on the page.
          List<string> lines = words.ICImageWordItems.Where(w => w.Width <= 0 || w.Height <= 0).GroupBy(w => w.LineIndex)
            .Select(line => string.Join(" ", line.Select(w => w.Word))).ToList();
          double size = Math.Min(12, height / (lines.Count + 1)), top = height;
          foreach (string line in lines) {
            top -= size;
            page.AddText(line, Math.Min(size, size * width / page.MeasureText(line, size, new PdfPoint(0, 0), font).Last().EndBaseLine.X), new PdfPoint(0, top), font);
          }
        }
      }
      return Secured(builder.Build());
    }

    /// <summary>
    /// The TrueType font a searchable PDF's text layer is written in (embedded, as PDF/A wants).
    /// </summary>
    private const string TextLayerFont = "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf";

    /// <summary>
    /// The PDF encrypted by PDFsharp when PDFSecurity holds a password: the owner password, the
    /// open password too when DocumentOpenPassword is set, RC4 of 128 or 40 bits, and the
    /// permissions PDFPermissions allows.
    /// </summary>
    private byte[] Secured(byte[] pdf) {
      ICPDFSecurity security = PDFSecurity;
      if (security == null || string.IsNullOrEmpty(security.PDFPassword)) {
        return pdf;
      }
      using (MemoryStream input = new MemoryStream(pdf))
      using (PdfSharp.Pdf.PdfDocument document = PdfReader.Open(input, PdfDocumentOpenMode.Modify))
      using (MemoryStream output = new MemoryStream()) {
        PdfSecuritySettings settings = document.SecuritySettings;
        settings.OwnerPassword = security.PDFPassword;
        if (security.DocumentOpenPassword) {
          settings.UserPassword = security.PDFPassword;
        }
        if (security.Use128BitStrength) {
          document.SecurityHandler.SetEncryptionToV2With128Bits();
        }
        else {
          document.SecurityHandler.SetEncryptionToV1();
        }
        PDFPermissionType permissions = security.PDFPermissions;
        settings.PermitPrint = (permissions & PDFPermissionType.AllowDegradedPrinting) != 0;
        settings.PermitFullQualityPrint = (permissions & PDFPermissionType.AllowPrinting) == PDFPermissionType.AllowPrinting;
        settings.PermitModifyDocument = (permissions & PDFPermissionType.AllowModifyContents) != 0;
        settings.PermitExtractContent = (permissions & PDFPermissionType.AllowCopy) != 0;
        settings.PermitAnnotations = (permissions & PDFPermissionType.AllowModifyAnnotations) != 0;
        settings.PermitFormsFill = (permissions & PDFPermissionType.AllowFillIn) != 0;
        settings.PermitAssembleDocument = (permissions & PDFPermissionType.AllowAssembly) != 0;
        document.Save(output);
        return output.ToArray();
      }
    }
  }
}
