using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.Serialization;
using System.ServiceModel.Channels;
using CyraNia.Imaging;
using CyraNia.Imaging.Annotations;
using CyraNia.Imaging.Annotations.Objects;
using CyraNia.Imaging.Contracts;
using CyraNia.Imaging.Layers.Objects;
using CyraNia.SL.Imaging;
using CyraNia.SL.Imaging.Messages;
using Xunit;

namespace CyraNia.Tests.Imaging
{
    /// <summary>
    /// What the imaging service pushes (a MessageData with pages, annotations and layers, as a
    /// SOAP message) reaches the client's handlers through PushDataProcessor.
    /// </summary>
    public class PushedDataTests
    {
        private static MessageData Push(string action, MessageData data)
        {
            Message message = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, action, data, new DataContractSerializer(typeof(MessageData)));
            MessageData received = null;
            PushDataProcessor processor = new PushDataProcessor();
            processor.ProcessReceivedData += delegate (MessageData value) { received = value; };
            processor.ProcessData(message);
            return received;
        }

        [Fact]
        public void DataModelAnnotations_ArriveWithTheirValues()
        {
            ICAnnotationObjects page = new ICAnnotationObjects { PageIndex = 2 };
            ICTextAnnotation text = new ICTextAnnotation { X = 10, Y = 20, Width = 200, Height = 40, UID = "t1", Text = "Approved" };
            text.TextColor = new ICColor(Color.Red);
            page.Add(text);
            ICOCRZoneAnnotation zone = new ICOCRZoneAnnotation { ZoneID = 7, OCRLanguage = CyraNia.Shared.Common.ICImageOCRLanguages.German };
            page.Add(zone);

            MessageData received = Push(Consts.ImageServicePushAction, new MessageData { ImagePageAnnotationObjects = page });

            ICAnnotationObjects items = received.ImagePageAnnotationObjects;
            Assert.Equal(2, items.PageIndex);
            ICTextAnnotation textBack = Assert.IsType<ICTextAnnotation>(items.Contains("t1"));
            Assert.Equal(AnnotationType.TextAnnotation, textBack.AnnotationObjectType);
            Assert.Equal(new[] { 10d, 20d, 200d, 40d }, new[] { textBack.X, textBack.Y, textBack.Width, textBack.Height });
            Assert.Equal("Approved", textBack.Text);
            Assert.Equal(Color.Red.ToArgb(), textBack.TextColor.ToColor().ToArgb());
            ICOCRZoneAnnotation zoneBack = Assert.IsType<ICOCRZoneAnnotation>(items[1]);
            Assert.Equal(7, zoneBack.ZoneID);
            Assert.Equal(CyraNia.Shared.Common.ICImageOCRLanguages.German, zoneBack.OCRLanguage);
            Assert.Equal(CyraNia.Shared.Common.ICImageOCRType.OEM_DEFAULT, zoneBack.OCRType);
        }

        [Fact]
        public void DrawingAnnotations_ArriveWithTheirPositionSizeAndRotation()
        {
            ICAnnotationObjects page = new ICAnnotationObjects();
            page.Add(new ICEllipseAnnotation(new Point(5, 6), new Size(70, 80), 30f) { UID = "e" });
            page.Add(new ICHighlightAnnotation(1, 2, 3, 4) { UID = "h" });
            page.Add(new ICZoomToZoneAnnotation(9, 8, new Size(7, 6)) { UID = "z" });

            ICAnnotationObjects items = Push(Consts.ImageServicePushAction, new MessageData { ImagePageAnnotationObjects = page }).ImagePageAnnotationObjects;

            ICEllipseAnnotation ellipse = Assert.IsType<ICEllipseAnnotation>(items.Contains("e"));
            Assert.Equal(new[] { 5d, 6d, 70d, 80d, 30d }, new[] { ellipse.X, ellipse.Y, ellipse.Width, ellipse.Height, ellipse.Rotation });
            Assert.Equal(Color.Black.ToArgb(), ellipse.LineColor.ToColor().ToArgb());
            ICHighlightAnnotation highlight = Assert.IsType<ICHighlightAnnotation>(items.Contains("h"));
            Assert.Equal(new[] { 1d, 2d, 3d, 4d }, new[] { highlight.X, highlight.Y, highlight.Width, highlight.Height });
            ICZoomToZoneAnnotation zoom = Assert.IsType<ICZoomToZoneAnnotation>(items.Contains("z"));
            Assert.Equal(new[] { 9d, 8d, 7d, 6d }, new[] { zoom.X, zoom.Y, zoom.Width, zoom.Height });
        }

        [Fact]
        public void ImagePages_KeepTheirOwnAnnotationsAndLayers()
        {
            byte[] png;
            using (Bitmap bitmap = new Bitmap(12, 9))
            using (MemoryStream stream = new MemoryStream())
            {
                bitmap.Save(stream, ImageFormat.Png);
                png = stream.ToArray();
            }
            ICImage image = new ICImage();
            for (int i = 0; i < 2; i++)
                image.ImagePages.Add(new ICImage.ICImagePage { PagePosition = i });
            image.ImagePages[1].ImageAnnotations.Add(new ICLineAnnotation { UID = "line" });
            image.ImagePages[1].ImageLayers.Add(new ICLayerImageObject { UID = "logo", X = 1, Y = 2, Width = 12, Height = 9, EmbeddedImage = png });

            ICImage received = Push(Consts.ImageServicePushAction, new MessageData { ImageObject = image }).ImageObject;

            Assert.Equal(2, received.ImagePagesCount);
            Assert.Equal(0, received.ImagePages[0].ImageAnnotations.Count);
            Assert.Equal(0, received.ImagePages[0].ImageLayers.Count);
            ICImage.ICImagePage second = received.ImagePages[1];
            Assert.Equal(1, second.PagePosition);
            Assert.Equal(AnnotationType.LineAnnotation, second.ImageAnnotations.Contains("line").AnnotationObjectType);
            ICLayerImageObject layer = Assert.IsType<ICLayerImageObject>(second.ImageLayers.Contains("logo"));
            Assert.Equal(LayerType.EmbeddedImageLayer, layer.LayerObjectType);
            using (Image picture = layer.GetImage())
                Assert.Equal(new Size(12, 9), picture.Size);
        }

        [Fact]
        public void ProcessData_RaisesTheEventOfTheMessageAction()
        {
            PushDataProcessor processor = new PushDataProcessor();
            List<string> raised = new List<string>();
            processor.ConnectionPing += delegate { raised.Add("ping"); };
            processor.ConnectionEnded += delegate { raised.Add("end"); };
            processor.ProcessSavedData += delegate (MessageData data) { raised.Add("saved " + data.PageCount); };

            processor.ProcessData(Message.CreateMessage(MessageVersion.Soap12WSAddressing10, Consts.NotifyConnectionPing));
            processor.ProcessData(Message.CreateMessage(MessageVersion.Soap12WSAddressing10, "unknown"));
            processor.ProcessData(Message.CreateMessage(MessageVersion.Soap12WSAddressing10, Consts.SaveDataServicePushAction, new MessageData { PageCount = 3 }, new DataContractSerializer(typeof(MessageData))));
            processor.ProcessData("not a message");
            processor.Dispose();
            processor.ProcessData(Message.CreateMessage(MessageVersion.Soap12WSAddressing10, Consts.NotifyConnectionEnd));

            Assert.Equal(new[] { "ping", "saved 3" }, raised);
        }

        [Fact]
        public void ImageManager_TravelsAsADataContract()
        {
            ICImageManager manager = new ICImageManager { ImageFilePath = "/scans/a.tif" };
            DataContractSerializer serializer = new DataContractSerializer(typeof(ICImageManager));
            using (MemoryStream stream = new MemoryStream())
            {
                serializer.WriteObject(stream, manager);
                stream.Position = 0;
                ICImageManager back = (ICImageManager)serializer.ReadObject(stream);
                Assert.Equal("/scans/a.tif", back.ImageFilePath);
                Assert.Equal(0, back.PageCount);
                Assert.False(back.IsImageLoaded);
            }
            Assert.Equal("/scans/a.tif.xml", manager.ImageAnnotationsFileName);
        }
    }
}
