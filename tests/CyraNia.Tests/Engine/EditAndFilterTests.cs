using System.Drawing;
using CyraNia.Imaging;
using Xunit;
using static CyraNia.Tests.Engine.ImageManagerTests;

namespace CyraNia.Tests.Engine
{
    public class EditAndFilterTests
    {
        /// <summary>
        /// A manager holding one white page with one colored pixel.
        /// </summary>
        private static ICImageManager Page(int width, int height, int x, int y, Color color)
        {
            Bitmap picture = Filled(width, height, Color.White);
            picture.SetPixel(x, y, color);
            ICImageManager manager = new ICImageManager(null, "key", "product");
            manager.LoadImage(Png(picture));
            return manager;
        }

        private static Size SizeOf(ICImageManager manager) => manager.ICImage.ImagePages[0].Page.Size;

        [Fact]
        public void RotateFlipMirrorResizeAndCrop_MoveAndResizeThePixels()
        {
            ICImageManager manager = Page(40, 20, 0, 0, Color.Red);
            int changed = 0;
            manager.PageChanged += (s, page) => changed++;
            manager.RotateRight(0);
            Assert.Equal(new Size(20, 40), SizeOf(manager));
            Assert.Equal(Color.Red.ToArgb(), PixelOf(manager, 0, 19, 0).ToArgb());
            manager.Flip(0);
            Assert.Equal(Color.Red.ToArgb(), PixelOf(manager, 0, 19, 39).ToArgb());
            manager.Mirror(0);
            Assert.Equal(Color.Red.ToArgb(), PixelOf(manager, 0, 0, 39).ToArgb());
            manager.ResizeImage(0, 0.5f);
            Assert.Equal(new Size(10, 20), SizeOf(manager));
            manager.CropImage(0, new Rectangle(2, 3, 6, 5));
            Assert.Equal(new Size(6, 5), SizeOf(manager));
            Assert.Equal(Color.White.ToArgb(), PixelOf(manager, 0, 0, 0).ToArgb());
            Assert.Equal(5, changed);
        }

        [Fact]
        public void UndoBringsBackThePageBeforeAnEdit_AndRedoTheEdit()
        {
            ICImageManager manager = Page(40, 20, 0, 0, Color.Red);
            manager.RotateRight(0);
            manager.Undo(0);
            Assert.Equal(new Size(40, 20), SizeOf(manager));
            Assert.Equal(Color.Red.ToArgb(), PixelOf(manager, 0, 0, 0).ToArgb());
            manager.Redo(0);
            Assert.Equal(new Size(20, 40), SizeOf(manager));
        }

        [Fact]
        public void PointFilter_MapsEachChannel_OnlyInTheSelection()
        {
            ICImageManager manager = Page(10, 10, 0, 0, Color.White);
            manager.FilterBrightness(0, -50, new ICImageSelection(new Point(0, 0), new Size(5, 10)), false);
            Assert.Equal(Color.FromArgb(205, 205, 205).ToArgb(), PixelOf(manager, 0, 2, 2).ToArgb());
            Assert.Equal(Color.White.ToArgb(), PixelOf(manager, 0, 7, 2).ToArgb());
        }

        [Fact]
        public void ConvolutionFilter_AveragesTheNeighbourhood()
        {
            ICImageManager manager = Page(5, 5, 2, 2, Color.Black);
            manager.FilterSmooth(0, null, false);
            // (8 × 255 + 0) / 9 = 226.7 at the black pixel and at each of its neighbours.
            Assert.Equal(227, PixelOf(manager, 0, 2, 2).R);
            Assert.Equal(227, PixelOf(manager, 0, 1, 1).R);
            Assert.Equal(255, PixelOf(manager, 0, 4, 4).R);
        }

        [Fact]
        public void DisplacementFilter_TakesEachPixelFromItsComputedPlace()
        {
            ICImageManager manager = Page(8, 8, 0, 0, Color.Red);
            manager.FilterPixelate(0, 4, false, null, false);
            Assert.Equal(Color.Red.ToArgb(), PixelOf(manager, 0, 3, 3).ToArgb());
            Assert.Equal(Color.White.ToArgb(), PixelOf(manager, 0, 4, 4).ToArgb());
        }
    }
}
