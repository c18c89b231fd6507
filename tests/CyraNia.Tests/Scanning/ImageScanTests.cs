using System;
using System.Drawing;
using CyraNia.Imaging;
using CyraNia.ScanEngine;
using Xunit;

namespace CyraNia.Tests.Scanning
{
    /// <summary>
    /// ICImageScan, the engine behind the ImgScan components, acquiring through the scan engine's
    /// Twain manager. Twain's caller check compares a window found by a hidden marker string, so it
    /// refuses every caller here, signed product code too: an acquisition can only report that.
    /// </summary>
    public class ImageScanTests
    {
        [Fact]
        public void An_append_acquisition_reports_the_engines_refusal_and_leaves_the_image()
        {
            string refusal = Assert.ThrowsAny<Exception>(() => new Twain()).Message;
            ICImageManager manager = new ICImageManager(null, "key", "SCAN8");
            manager.LoadImage(new Bitmap(850, 1100));
            ICImageScan scan = new ICImageScan(manager, "SCAN8") { ImageAcquireType = ICImageAcquireMode.Append };
            int pages = 0;
            scan.ScannedImage += (sender, e) => pages++;

            Exception refused = Assert.ThrowsAny<Exception>(() => scan.Acquire());

            Assert.Equal(refusal, refused.Message);
            Assert.Equal(0, pages);
            Assert.Equal(1, manager.PageCount);
        }
    }
}
