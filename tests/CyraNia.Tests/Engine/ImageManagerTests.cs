using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using CyraNia.Imaging;
using CyraNia.Imaging.Annotations;
using CyraNia.Imaging.Annotations.Objects;
using CyraNia.Imaging.Wrappers;
using CyraNia.Shared.Common;
using Xunit;

namespace CyraNia.Tests.Engine
{
    public class ImageManagerTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "engine-" + Guid.NewGuid().ToString("N"));

        public ImageManagerTests() { Directory.CreateDirectory(folder); }

        public void Dispose() { Directory.Delete(folder, true); }

        internal static Bitmap Filled(int width, int height, Color color)
        {
            Bitmap picture = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(picture)) g.Clear(color);
            return picture;
        }

        internal static byte[] Png(Bitmap picture)
        {
            using (picture)
            using (MemoryStream stream = new MemoryStream()) { picture.Save(stream, ImageFormat.Png); return stream.ToArray(); }
        }

        private string Tiff(params Color[] colors)
        {
            return Tiff(Path.Combine(folder, "pages.tif"), 8, 6, colors);
        }

        /// <summary>
        /// A TIFF with a plain page per color (written through FreeImage: libgdiplus writes one page only).
        /// </summary>
        internal static string Tiff(string path, int width, int height, params Color[] colors)
        {
            FIMultiBitmap tiff = FreeImageWrapper.OpenMultiBitmap(FreeImageFormat.FIFTIFF, path, true, false, true, FreeImageSaveFlags.DEFAULT);
            foreach (Color color in colors)
            {
                FIBitmap page = FreeImageWrapper.LoadFromMemory(FreeImageFormat.FIFPNG, Png(Filled(width, height, color)), FreeImageSaveFlags.DEFAULT);
                FreeImageWrapper.AppendPage(tiff, page);
                FreeImageWrapper.Unload(page);
            }
            FreeImageWrapper.CloseMultiBitmap(tiff, FreeImageSaveFlags.DEFAULT);
            return path;
        }

        internal static Color PixelOf(ICImageManager manager, int page, int x = 1, int y = 1)
        {
            return ((Bitmap)manager.ICImage.ImagePages[page].Page).GetPixel(x, y);
        }

        private static int[] Colors(ICImageManager manager)
        {
            return Enumerable.Range(0, manager.PageCount).Select(p => PixelOf(manager, p).ToArgb()).ToArray();
        }

        [Fact]
        public void LoadsEveryTiffPage_AndAppendsInsertsMovesAndDeletesPages()
        {
            ICImageManager manager = new ICImageManager(this, "key", "product");
            List<string> events = new List<string>();
            manager.AppendedPageFinished += (s, count) => events.Add("appended " + count);
            manager.InsertedPageFinished += (s, count, at) => events.Add("inserted " + count + " at " + at);
            manager.MovedPageFinished += (s, count, from, to) => events.Add("moved " + from + ">" + to);
            manager.DeletedPageFinished += (s, count, at) => events.Add("deleted " + at + " of " + count);
            manager.LoadImage(Tiff(Color.Red, Color.Lime, Color.Blue));
            Assert.Equal(3, manager.PageCount);
            Assert.Equal(ICImageFormat.TIFF, manager.ImageFileFormat);
            Assert.Equal(new[] { Color.Red.ToArgb(), Color.Lime.ToArgb(), Color.Blue.ToArgb() }, Colors(manager));

            manager.AppendPage(Png(Filled(8, 6, Color.Yellow)), -1, -1);
            manager.InsertPage(Png(Filled(8, 6, Color.Black)), 1, false);
            manager.MovePage(0, 4);
            manager.DeletePage(1);
            Assert.Equal(new[] { Color.Black.ToArgb(), Color.Blue.ToArgb(), Color.Yellow.ToArgb(), Color.Red.ToArgb() }, Colors(manager));
            Assert.Equal(new[] { "appended 4", "inserted 5 at 1", "moved 0>4", "deleted 1 of 4" }, events);
            Assert.Equal(Enumerable.Range(0, 4), manager.ICImage.ImagePages.Select(p => p.PagePosition));
        }

        [Fact]
        public void SavesEveryPageAsTiff_AndTheFileReloadsWithThem()
        {
            ICImageManager manager = new ICImageManager(this, "key", "product");
            manager.LoadImage(Tiff(Color.Red, Color.Lime, Color.Blue));
            manager.DeletePage(0);
            ICImageOutputResult saved = null;
            manager.SaveFinished += (s, result) => saved = result;
            string output = Path.Combine(folder, "saved.tif");
            manager.SaveImageAs(output, ICImageOutputFormat.TIFF, ICPritaRiaression.LZW, ICImageSavePageOptions.All, null);
            Assert.Equal(output, saved.OutputFileName);

            ICImageManager reloaded = new ICImageManager(this, "key", "product");
            reloaded.LoadImage(output);
            Assert.Equal(2, reloaded.PageCount);
            Assert.Equal(new[] { Color.Lime.ToArgb(), Color.Blue.ToArgb() }, Colors(reloaded));
        }

        [Fact]
        public void LoadsOnTheWorker_RaisingItsEventsInOrder()
        {
            string path = Tiff(Color.Red, Color.Blue);
            ICImageManager manager = new ICImageManager(this, "key", "product");
            manager.EnableAsynchronousWork = true;
            List<string> events = new List<string>();
            ManualResetEvent activated = new ManualResetEvent(false);
            manager.ImageManagerCreated += (s, created) => events.Add("created");
            manager.PageLoaded += (s, timer, page, words, annotationsOnly) => events.Add("page " + page);
            manager.LoadFinished += s => events.Add("finished");
            manager.ImageManagerActivated += s => { events.Add("activated"); activated.Set(); };
            manager.LoadImage(path);
            Assert.True(activated.WaitOne(10000));
            Assert.Equal(new[] { "created", "page 0", "page 1", "finished", "activated" }, events);
            Assert.Equal(2, manager.PageCount);
        }

        [Fact]
        public void AnImageFromBytes_DropsThePreviousFilesPath_SoSaveImageLeavesThatFile()
        {
            ICImageManager manager = new ICImageManager(this, "key", "product");
            List<ImageErrorEventArgs> errors = new List<ImageErrorEventArgs>();
            manager.ErrorOccurred += (s, e) => errors.Add(e);
            string tiff = Tiff(Color.Red, Color.Lime, Color.Blue);
            manager.LoadImage(tiff);
            byte[] written = File.ReadAllBytes(tiff);
            manager.LoadImage(Png(Filled(32, 24, Color.Yellow)));
            Assert.Equal(string.Empty, manager.ImageFilePath);
            manager.SaveImage();
            Assert.Equal(new[] { "SaveImage" }, errors.Select(e => e.MethodName));
            Assert.Equal(written, File.ReadAllBytes(tiff));
        }

        [Fact]
        public void JpegAndPngFlagsReachTheEncoders_AndAutoSaveWritesEachEdit()
        {
            string path = Path.Combine(folder, "page.png");
            File.WriteAllBytes(path, Png(Filled(40, 20, Color.Teal)));
            ICImageManager manager = new ICImageManager(this, "key", "product");
            manager.LoadImage(path);
            manager.SaveJPGFlags = ICJPEGImageFlags.JPEGPROGRESSIVE;
            manager.SavePNGFlags = ICPNGImageFlags.INTERLACED;
            manager.SaveImageAs(Path.Combine(folder, "out.jpg"), ICImageOutputFormat.JPEG, ICPritaRiaression.DEFAULT, false);
            manager.SaveImageAs(Path.Combine(folder, "out.png"), ICImageOutputFormat.PNG, ICPritaRiaression.DEFAULT, false);
            byte[] jpeg = File.ReadAllBytes(Path.Combine(folder, "out.jpg"));
            Assert.Contains(Enumerable.Range(0, jpeg.Length - 1), i => jpeg[i] == 0xFF && jpeg[i + 1] == 0xC2);
            Assert.Equal(1, File.ReadAllBytes(Path.Combine(folder, "out.png"))[28]);

            manager.LoadImage(path);
            manager.AutoSaveModifications = true;
            manager.RotateLeft(0);
            using (Image saved = Image.FromStream(new MemoryStream(File.ReadAllBytes(path))))
                Assert.Equal(new Size(20, 40), saved.Size);
            manager.Undo(0);
            using (Image saved = Image.FromStream(new MemoryStream(File.ReadAllBytes(path))))
                Assert.Equal(new Size(40, 20), saved.Size);
        }

        [Fact]
        public void AutoSaveWritesEachPageModification_AndBurntAnnotations()
        {
            string path = Tiff(Color.Red, Color.Lime, Color.Blue);
            ICImageManager manager = new ICImageManager(this, "key", "product");
            manager.LoadImage(path);
            manager.AutoSaveModifications = true;
            Func<int[]> saved = () =>
            {
                ICImageManager reloaded = new ICImageManager(this, "key", "product");
                reloaded.LoadImage(path);
                return Colors(reloaded);
            };
            int red = Color.Red.ToArgb(), lime = Color.Lime.ToArgb(), blue = Color.Blue.ToArgb(), yellow = Color.Yellow.ToArgb(), black = Color.Black.ToArgb();
            manager.AppendPage(Png(Filled(8, 6, Color.Yellow)), -1, -1);
            Assert.Equal(new[] { red, lime, blue, yellow }, saved());
            manager.InsertPage(Png(Filled(8, 6, Color.Black)), 0, false);
            Assert.Equal(new[] { black, red, lime, blue, yellow }, saved());
            manager.MovePage(0, 4);
            Assert.Equal(new[] { red, lime, blue, yellow, black }, saved());
            manager.DeletePage(0);
            Assert.Equal(new[] { lime, blue, yellow, black }, saved());
            manager.ICImage.ImagePages[0].ImageAnnotations = new ICAnnotationObjects();
            manager.ICImage.ImagePages[0].ImageAnnotations.Add(new ICLineAnnotation { X = 0, Y = 2, Width = 8, Height = 0, LineColor = new ICColor(Color.Red), LineWidth = 4 });
            manager.BurnAnnotations(0);
            Assert.Equal(new[] { red, blue, yellow, black }, saved());
        }

        [Fact]
        public void MissingFileAndBadPageIndex_RaiseErrorOccurred()
        {
            ICImageManager manager = new ICImageManager(this, "key", "product");
            List<ImageErrorEventArgs> errors = new List<ImageErrorEventArgs>();
            manager.ErrorOccurred += (s, e) => errors.Add(e);
            manager.LoadImage(Path.Combine(folder, "missing.tif"));
            manager.LoadImage(Png(Filled(4, 4, Color.White)));
            manager.RotateLeft(3);
            Assert.Equal(new[] { "LoadImage", "RotateLeft" }, errors.Select(e => e.MethodName));
            Assert.All(errors, e => Assert.False(e.RequestStatus));
            Assert.Equal(1, manager.PageCount);
        }

        /// <summary>
        /// Every page has a word list from when it is made; only OCR marks it read.
        /// </summary>
        [Fact]
        public void OCR_MarksThePageRead()
        {
            ICImageManager manager = new ICImageManager(this, "key", "product");
            Bitmap picture = Filled(300, 80, Color.White);
            using (Graphics g = Graphics.FromImage(picture))
            using (Font font = new Font(FontFamily.GenericSansSerif, 28))
                g.DrawString("PAGE READ", font, Brushes.Black, 10, 15);
            manager.LoadImage(Png(picture));
            Assert.False(manager.ICImage.ImagePages[0].IsOCRPageCompleted);

            manager.OCRImage(0);
            Assert.True(manager.ICImage.ImagePages[0].IsOCRPageCompleted);
        }
    }
}
