using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using CyraNia.Imaging.Wrappers;
using Xunit;

namespace CyraNia.Tests.Imaging.Wrappers
{
    public class FreeImageWrapperTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "cyrania-fi-" + Guid.NewGuid().ToString("N"));

        public FreeImageWrapperTests()
        {
            Directory.CreateDirectory(dir);
            FreeImageWrapper.FreeImageInitialize();
        }

        public void Dispose()
        {
            FreeImageWrapper.FreeImageDeInitialize();
            Directory.Delete(dir, true);
        }

        [Fact]
        public void LoadsAPngAndSavesItAsBmpThroughFreeImage()
        {
            string png = Path.Combine(dir, "in.png"), bmp = Path.Combine(dir, "out.bmp");
            using (var source = new Bitmap(5, 3, PixelFormat.Format24bppRgb))
            {
                source.SetPixel(0, 0, Color.Red);
                source.SetPixel(4, 2, Color.Blue);
                source.SetPixel(2, 1, Color.FromArgb(10, 200, 30));
                source.Save(png, ImageFormat.Png);
            }

            Assert.Equal(FreeImageFormat.FIFPNG, FreeImageWrapper.GetFileType(png));
            FIBitmap dib = FreeImageWrapper.Load(FreeImageFormat.FIFPNG, png, FreeImageSaveFlags.DEFAULT);
            Assert.Equal(5, FreeImageWrapper.GetWidth(dib));
            Assert.Equal(3, FreeImageWrapper.GetHeight(dib));
            Assert.True(FreeImageWrapper.SaveToFile(FreeImageFormat.FIFBMP, dib, bmp, FreeImageSaveFlags.DEFAULT));
            FreeImageWrapper.Unload(dib);

            Assert.Equal(FreeImageFormat.FIFBMP, FreeImageWrapper.GetFileType(bmp));
            using (var saved = new Bitmap(bmp))
            {
                Assert.Equal(new Size(5, 3), saved.Size);
                Assert.Equal(Color.Red.ToArgb(), saved.GetPixel(0, 0).ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), saved.GetPixel(4, 2).ToArgb());
                Assert.Equal(Color.FromArgb(10, 200, 30).ToArgb(), saved.GetPixel(2, 1).ToArgb());
            }
        }

        [Fact]
        public void ConvertColorDepth_RefusesABitmapThatFailedToLoad()
        {
            FIBitmap dib = FreeImageWrapper.Load(FreeImageFormat.FIFPNG, Path.Combine(dir, "missing.png"), FreeImageSaveFlags.DEFAULT);
            Assert.Throws<ArgumentNullException>(() => FreeImageWrapper.ConvertColorDepth(dib, FreeImageColorDepth.FICD08BPP, 128,
                FreeImageDither.FIDFS, FreeImageQuantize.FIQWUQUANT, false));
        }
    }
}
