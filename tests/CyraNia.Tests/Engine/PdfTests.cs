using System;
using System.Drawing;
using System.IO;
using System.Linq;
using CyraNia.Imaging;
using CyraNia.Shared.Common;
using ICPDFSecurity = CyraNia.Shared.ImgEdit.ICPDFSecurity;
using PDFPermissionType = CyraNia.Shared.ImgEdit.PDFPermissionType;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;
using Xunit;
using static CyraNia.Tests.Engine.ImageManagerTests;

namespace CyraNia.Tests.Engine
{
    public class PdfTests
    {
        [Fact]
        public void PdfPagesRender_TheirTextIsRead_AndPagesSaveAsPdf()
        {
            PdfDocumentBuilder builder = new PdfDocumentBuilder();
            PdfDocumentBuilder.AddedFont font = builder.AddStandard14Font(Standard14Font.Helvetica);
            builder.AddPage(PageSize.A6).AddText("Hello engine", 24, new PdfPoint(20, 300), font);
            string path = Path.Combine(Path.GetTempPath(), "engine-" + Guid.NewGuid().ToString("N") + ".pdf");
            File.WriteAllBytes(path, builder.Build());
            try
            {
                ICImageManager manager = new ICImageManager(null, "key", "product");
                manager.PDFViewDPISize = ICImageDPISize.DPI_150;
                manager.LoadImage(path);
                Assert.Equal(ICImageFormat.PDF, manager.ImageFileFormat);
                Bitmap page = (Bitmap)manager.ICImage.ImagePages[0].Page;
                Assert.Equal((int)Math.Round(298 * 150 / 72.0), page.Width);
                Assert.True(page.Width > 0 && Enumerable.Range(0, page.Width).Any(x => page.GetPixel(x, (int)((420 - 305) * 150 / 72.0)).R < 128));

                ICImageWordList read = null;
                manager.TextReaderCompleted += (s, total, index, words, fromPdf) => read = words;
                Assert.True(manager.IsPDFReadable(0));
                manager.GetPDFImageText(0);
                Assert.Equal(new[] { "Hello", "engine" }, read.ICImageWordItems.Select(w => w.Word));
                Assert.InRange(read.ICImageWordItems[0].X, 35, 50);

                string saved = Path.ChangeExtension(path, ".out.pdf");
                manager.SaveImageAs(saved, ICImageOutputFormat.PDF, ICPritaRiaression.DEFAULT, false);
                ICImageManager reloaded = new ICImageManager(null, "key", "product");
                reloaded.LoadImage(saved);
                Assert.Equal(1, reloaded.PageCount);
                Assert.False(reloaded.IsPDFReadable(0));
                File.Delete(saved);

                manager.SavePDFAsSearchable = true;
                manager.SavePDFAsPDFA = true;
                manager.SaveImageAs(saved, ICImageOutputFormat.PDF, ICPritaRiaression.DEFAULT, false);
                using (PdfDocument archived = PdfDocument.Open(saved))
                {
                    Assert.Equal(new[] { "Hello", "engine" }, archived.GetPage(1).GetWords().Select(w => w.Text));
                    XmpMetadata xmp;
                    Assert.True(archived.TryGetXmpMetadata(out xmp));
                    Assert.Contains("<pdfaid:part>1</pdfaid:part>", System.Text.Encoding.UTF8.GetString(xmp.GetXmlBytes().ToArray()));
                }

                manager.PDFSecurity = new ICPDFSecurity("secret", PDFPermissionType.AllowPrinting) { DocumentOpenPassword = true };
                manager.SaveImageAs(saved, ICImageOutputFormat.PDF, ICPritaRiaression.DEFAULT, false);
                Assert.ThrowsAny<Exception>(() => PdfDocument.Open(saved).GetPage(1));
                using (PdfDocument secured = PdfDocument.Open(saved, new ParsingOptions { Password = "secret" }))
                    Assert.Equal(new[] { "Hello", "engine" }, secured.GetPage(1).GetWords().Select(w => w.Text));
                ICImageManager opened = new ICImageManager(null, "key", "product") { PDFSecurity = new ICPDFSecurity("secret", PDFPermissionType.Default) };
                opened.LoadImage(saved);
                Assert.Equal(1, opened.PageCount);
                File.Delete(saved);
            }
            finally
            {
                File.Delete(path);
            }
        }

        /// <summary>
        /// The manager's image saved as a PDF and loaded into a new manager.
        /// </summary>
        private static ICImageManager SavedAsPdfAndLoaded(ICImageManager manager)
        {
            string path = Path.Combine(Path.GetTempPath(), "engine-" + Guid.NewGuid().ToString("N") + ".pdf");
            manager.SaveImageAs(path, ICImageOutputFormat.PDF, ICPritaRiaression.DEFAULT, false);
            ICImageManager reloaded = new ICImageManager(null, "key", "product");
            reloaded.LoadImage(path);
            File.Delete(path);
            return reloaded;
        }

        /// <summary>
        /// OCR words have no box: a searchable PDF writes them line by line, so its text reads as the page's.
        /// </summary>
        [Fact]
        public void OcrWords_ReadBackFromASearchablePdfInTheirLines()
        {
            Bitmap picture = Filled(500, 160, Color.White);
            using (Graphics g = Graphics.FromImage(picture))
            using (Font font = new Font(FontFamily.GenericSansSerif, 28))
            {
                g.DrawString("Quick brown fox", font, Brushes.Black, 10, 15);
                g.DrawString("jumps 12345", font, Brushes.Black, 10, 90);
            }
            ICImageManager manager = new ICImageManager(null, "key", "product");
            manager.LoadImage(Png(picture));
            manager.OCRImage(0);
            manager.SavePDFAsSearchable = true;
            ICImageManager reloaded = SavedAsPdfAndLoaded(manager);
            ICImageWordList read = null;
            reloaded.TextReaderCompleted += (s, total, index, words, fromPdf) => read = words;
            reloaded.GetPDFImageText(0);
            Assert.Equal(new[] { "0 Quick", "0 brown", "0 fox", "1 jumps", "1 12345" }, read.ICImageWordItems.Select(w => w.LineIndex + " " + w.Word));
        }

        [Fact]
        public void ATransparentPage_SavesAsAWhitePdfAPage()
        {
            Bitmap picture = Filled(40, 20, Color.Transparent);
            using (Graphics g = Graphics.FromImage(picture))
                g.FillRectangle(Brushes.Black, 0, 0, 10, 20);
            ICImageManager manager = new ICImageManager(null, "key", "product");
            manager.LoadImage(Png(picture));
            manager.SavePDFAsPDFA = true;
            ICImageManager reloaded = SavedAsPdfAndLoaded(manager);
            Bitmap page = (Bitmap)reloaded.ICImage.ImagePages[0].Page;
            Assert.Equal(Color.White.ToArgb(), page.GetPixel(page.Width * 3 / 4, page.Height / 2).ToArgb());
            Assert.Equal(Color.Black.ToArgb(), page.GetPixel(page.Width / 8, page.Height / 2).ToArgb());
        }
    }
}
