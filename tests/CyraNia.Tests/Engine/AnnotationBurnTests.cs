using System;
using System.Drawing;
using System.IO;
using CyraNia.Imaging;
using CyraNia.Imaging.Annotations;
using CyraNia.Imaging.Annotations.Objects;
using CyraNia.Shared.Common;
using Xunit;
using static CyraNia.Tests.Engine.ImageManagerTests;

namespace CyraNia.Tests.Engine
{
    public class AnnotationBurnTests
    {
        [Fact]
        public void BurntAnnotations_AreDrawnIntoTheSavedPage()
        {
            ICImageManager manager = new ICImageManager(null, "key", "product");
            manager.LoadImage(Png(Filled(100, 100, Color.White)));
            ICAnnotationObjects annotations = new ICAnnotationObjects();
            annotations.Add(new ICHighlightAnnotation(10, 10, 30, 20) { FillColor = new ICColor(Color.Yellow), FillTransparency = 128, LineWidth = 0 });
            annotations.Add(new ICEllipseAnnotation(60, 10, 30, 20) { Fill = false, LineColor = new ICColor(Color.Blue), LineWidth = 4 });
            annotations.Add(new ICLineAnnotation { X = 10, Y = 45, Width = 80, Height = 0, LineColor = new ICColor(Color.Red), LineWidth = 3 });
            annotations.Add(new ICTextAnnotation { X = 10, Y = 60, Width = 80, Height = 30, Text = "WWWW", FillColor = new ICColor(Color.Lime), LineWidth = 0 });
            manager.ICImage.ImagePages[0].ImageAnnotations = annotations;

            manager.BurnAnnotations(0);
            string path = Path.Combine(Path.GetTempPath(), "burnt-" + Guid.NewGuid().ToString("N") + ".png");
            manager.SaveImageAs(path, ICImageOutputFormat.PNG, ICPritaRiaression.DEFAULT, ICImageSavePageOptions.All, null);
            ICImageManager saved = new ICImageManager(null, "key", "product");
            saved.LoadImage(path);
            File.Delete(path);

            Assert.Equal(0, manager.ICImage.ImagePages[0].ImageAnnotations.Count);
            Color highlight = PixelOf(saved, 0, 25, 20);
            Assert.Equal(new[] { 255, 255 }, new int[] { highlight.R, highlight.G });
            Assert.InRange(highlight.B, 100, 160);
            Assert.True(PixelOf(saved, 0, 61, 20).B > 200 && PixelOf(saved, 0, 61, 20).R < 100);
            Assert.Equal(Color.White.ToArgb(), PixelOf(saved, 0, 75, 20).ToArgb());
            Assert.Equal(Color.Red.ToArgb(), PixelOf(saved, 0, 50, 45).ToArgb());
            Assert.Equal(Color.Lime.ToArgb(), PixelOf(saved, 0, 88, 88).ToArgb());
            bool text = false;
            for (int x = 10; x < 90; x++)
                for (int y = 60; y < 90; y++)
                    text |= PixelOf(saved, 0, x, y).G < 100;
            Assert.True(text);
        }
    }
}
