using System;
using CyraNia.Imaging;
using CyraNia.Imaging.OCR;
using CyraNia.Win32.Imaging;
using Xunit;

namespace CyraNia.Tests.Imaging
{
    public class OcrAndPageInfoTests
    {
        /// <summary>
        /// ImageOCR compares its caller's public key token with its own: the tests, not signed with
        /// the product's key, are refused before any OCR runs.
        /// </summary>
        [Fact]
        public void ImageOCR_RefusesItsCaller()
        {
            Exception refused = Assert.Throws<Exception>(() => new ImageOCR());
            Assert.Contains("evaluation version", refused.Message);
        }

        [Fact]
        public void PagePaperSize_ShowsNoPaperWhenNoneIsSet()
        {
            ICImagePaperSize paper = new ICImagePaperSize { PaperInchesX = 8.5, PaperInchesY = 11 };
            PagePaperSize view = new PagePaperSize(paper);
            Assert.Equal(string.Empty, view.PaperName);
            Assert.Equal(0, view.PaperCmX);
            Assert.Equal(0, view.PaperCmY);
            Assert.Equal(8.5, view.PaperInchesX);

            paper.PaperSizeValue = new ICImagePaperSizeValues { Name = "A4", cmX = 21, cmY = 29.7 };
            Assert.Equal("A4", view.PaperName);
            Assert.Equal(29.7, view.PaperCmY);
        }
    }
}
