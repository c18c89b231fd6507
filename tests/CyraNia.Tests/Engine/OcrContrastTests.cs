using System.Drawing;
using CyraNia.Imaging;
using Xunit;

namespace CyraNia.Tests.Engine
{
    public class OcrContrastTests
    {
        /// <summary>
        /// Contrast mode reads with the contrast language data, as 053 asks for it.
        /// </summary>
        [Fact]
        public void OCR_InContrastModeReadsThePage()
        {
            ICImageManager manager = new ICImageManager(this, "key", "product");
            Bitmap picture = ImageManagerTests.Filled(400, 80, Color.White);
            using (Graphics g = Graphics.FromImage(picture))
            using (Font font = new Font(FontFamily.GenericSansSerif, 28))
                g.DrawString("CONTRAST TEXT", font, Brushes.Black, 10, 15);
            manager.LoadImage(ImageManagerTests.Png(picture));
            manager.ImageOCRType = ICImageOCRType.Contrast;

            manager.OCRImage(0);
            Assert.Equal("CONTRAST TEXT", manager.ICImage.ImagePages[0].PageWordList.ImageText.Trim());
        }
    }
}
