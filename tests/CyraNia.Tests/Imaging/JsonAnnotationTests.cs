using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;
using CyraNia.Imaging;
using CyraNia.Imaging.Annotations;
using CyraNia.Imaging.Models;
using Xunit;

namespace CyraNia.Tests.Imaging
{
    /// <summary>
    /// The web service's messages (016) carry a page's annotations as JSON annotation objects.
    /// </summary>
    public class JsonAnnotationTests
    {
        [Fact]
        public void PageAnnotations_RoundTripThroughTheJsonMessage()
        {
            ICJsonAnnotationObject zone = new ICJsonAnnotationObject
            {
                AnnotationObjectType = AnnotationType.OCRZoneAnnotation,
                X = 12.5, Y = 30, Width = 100, Height = 20, UID = "z1", ZoneID = 4,
                OCRLanguage = CyraNia.Shared.Common.ICImageOCRLanguages.French,
                OCRType = CyraNia.Shared.Common.ICImageOCRType.OEM_TESSERACT_ONLY,
                LineColor = new ICColor(Color.Blue), WhiteList = "0123456789", BlackList = "xyz"
            };
            ICMessageData data = new ICMessageData { SelectedPage = 1, ImagePageAnnotationObjects = new List<ICJsonAnnotationObject> { zone } };

            DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(ICMessageData));
            string json;
            using (MemoryStream stream = new MemoryStream())
            {
                serializer.WriteObject(stream, data);
                json = Encoding.UTF8.GetString(stream.ToArray());
            }
            ICMessageData back;
            using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(json)))
                back = (ICMessageData)serializer.ReadObject(stream);

            Assert.Contains("\"ZoneID\":4", json);
            ICJsonAnnotationObject item = Assert.Single(back.ImagePageAnnotationObjects);
            Assert.Equal(AnnotationType.OCRZoneAnnotation, item.AnnotationObjectType);
            Assert.Equal(new[] { 12.5, 30d, 100d, 20d }, new[] { item.X, item.Y, item.Width, item.Height });
            Assert.Equal("z1", item.UID);
            Assert.Equal(CyraNia.Shared.Common.ICImageOCRLanguages.French, item.OCRLanguage);
            Assert.Equal(CyraNia.Shared.Common.ICImageOCRType.OEM_TESSERACT_ONLY, item.OCRType);
            Assert.Equal("#FF0000FF", item.LineColor.ToHex());
            Assert.Equal("0123456789", item.WhiteList);
            Assert.Equal("xyz", item.BlackList);
        }
    }
}
