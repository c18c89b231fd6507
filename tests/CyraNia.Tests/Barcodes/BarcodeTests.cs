using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using CyraNia.Imaging;
using CyraNia.Imaging.Annotations.Objects;
using Xunit;
using SharedBarcodeType = CyraNia.Shared.ImgBarcodes.ICImageBarcodeType;

namespace CyraNia.Tests.Barcodes
{
    /// <summary>
    /// ICImageBarDecoder reading the pages of an ICImageManager, and ICImageBarCoder writing into one.
    /// The test pages are drawn with ZXing.Net's writer, the library the decoder hands on to.
    /// </summary>
    public class BarcodeTests
    {
        private static Bitmap Barcode(ZXing.BarcodeFormat format, string value, int width, int height)
        {
            ZXing.BarcodeWriter writer = new ZXing.BarcodeWriter { Format = format, Options = new ZXing.Common.EncodingOptions { Width = width, Height = height, Margin = 10 } };
            using (Bitmap written = writer.Write(value))
            {
                // Drawn again into a plain 32-bit bitmap, as a page picture would be.
                Bitmap copy = new Bitmap(written.Width, written.Height);
                using (Graphics g = Graphics.FromImage(copy))
                    g.DrawImage(written, 0, 0, written.Width, written.Height);
                return copy;
            }
        }

        private static Bitmap Page(params Tuple<Bitmap, Point>[] barcodes)
        {
            Bitmap page = new Bitmap(850, 1100);
            using (Graphics g = Graphics.FromImage(page))
            {
                g.Clear(Color.White);
                foreach (Tuple<Bitmap, Point> barcode in barcodes)
                    g.DrawImage(barcode.Item1, barcode.Item2.X, barcode.Item2.Y, barcode.Item1.Width, barcode.Item1.Height);
            }
            return page;
        }

        private static byte[] Png(Bitmap picture)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                picture.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }

        private class Read
        {
            public readonly List<ICImageBarDecoder.BarcodesResult> Results = new List<ICImageBarDecoder.BarcodesResult>();
            public bool Finished;
            public string Message;
            private readonly ManualResetEvent m_Done = new ManualResetEvent(false);

            public Read(ICImageBarDecoder decoder)
            {
                decoder.ScanResult += (sender, result) => Results.Add(result);
                decoder.ScanFinished += (sender, finished, message) => { Finished = finished; Message = message; m_Done.Set(); };
            }

            public Read Wait()
            {
                Assert.True(m_Done.WaitOne(60000), "the read did not finish");
                return this;
            }
        }

        private static ICImageManager Manager(params Bitmap[] pages)
        {
            ICImageManager manager = new ICImageManager(null, "key", "BARCODE8");
            manager.LoadImage(pages[0]);
            for (int i = 1; i < pages.Length; i++)
                manager.AppendPage(Png(pages[i]), false);
            return manager;
        }

        [Fact]
        public void Reads_the_barcodes_of_two_types_on_every_page_and_none_on_a_blank_page()
        {
            ICImageManager manager = Manager(
                Page(),
                Page(Tuple.Create(Barcode(ZXing.BarcodeFormat.CODE_128, "CYRANIA-128", 400, 100), new Point(60, 80)),
                     Tuple.Create(Barcode(ZXing.BarcodeFormat.EAN_13, "4006381333931", 300, 100), new Point(300, 800))));
            ICImageBarDecoder decoder = new ICImageBarDecoder(manager, "BARCODE8") { BarcodeSearchMode = ICImageBarDecoder.SearchMode.Extensive };
            Read read = new Read(decoder);

            decoder.ReadImageBarcodes();

            read.Wait();
            Assert.True(read.Finished, read.Message);
            Assert.Equal(2, read.Results.Count);
            ICImageBarDecoder.BarcodesResult code128 = read.Results.Find(r => r.BarcodeType == ICImageBarcodeType.CODE128);
            ICImageBarDecoder.BarcodesResult ean13 = read.Results.Find(r => r.BarcodeType == ICImageBarcodeType.EAN13);
            Assert.Equal("CYRANIA-128", code128.Text);
            Assert.Equal("4006381333931", ean13.Text);
            Assert.All(read.Results, r => Assert.Equal(1, r.PageNumber));
            Assert.All(read.Results, r => Assert.Equal(2, r.ItemCount));
        }

        [Fact]
        public void Reads_only_the_types_and_orientations_asked_for()
        {
            Bitmap vertical = Barcode(ZXing.BarcodeFormat.CODE_39, "VERTICAL39", 400, 100);
            vertical.RotateFlip(RotateFlipType.Rotate90FlipNone);
            ICImageManager manager = Manager(Page(Tuple.Create(vertical, new Point(400, 300)),
                                                 Tuple.Create(Barcode(ZXing.BarcodeFormat.EAN_13, "4006381333931", 300, 100), new Point(300, 900))));
            ICImageBarDecoder decoder = new ICImageBarDecoder(manager, "BARCODE8") { BarcodeSearchMode = ICImageBarDecoder.SearchMode.Extensive };

            decoder.BarcodeOrientation = ICImageBarcodeOrientation.LeftToRight;
            Read leftToRight = new Read(decoder);
            decoder.ReadImageBarcodes(0);
            Assert.Equal(new[] { "4006381333931" }, leftToRight.Wait().Results.ConvertAll(r => r.Text));

            decoder = new ICImageBarDecoder(manager, "BARCODE8") { BarcodeSearchMode = ICImageBarDecoder.SearchMode.Extensive };
            decoder.BarcodeOrientation = ICImageBarcodeOrientation.Auto;
            decoder.BarcodeTypes = new List<SharedBarcodeType> { SharedBarcodeType.CODE39 };
            Read code39 = new Read(decoder);
            decoder.ReadImageBarcodes(0);
            ICImageBarDecoder.BarcodesResult result = Assert.Single(code39.Wait().Results);
            Assert.Equal("VERTICAL39", result.Text);
            Assert.Equal(ICImageBarcodeOrientation.TopToBottom, result.BarcodeOrientation);
        }

        [Fact]
        public void Reads_a_QR_code_once_with_its_type()
        {
            ICImageManager manager = Manager(Page(Tuple.Create(Barcode(ZXing.BarcodeFormat.QR_CODE, "CYRANIA-QR", 300, 300), new Point(200, 200))));
            ICImageBarDecoder decoder = new ICImageBarDecoder(manager, "BARCODE8") { BarcodeTypes = new List<SharedBarcodeType> { SharedBarcodeType.QRCODE } };
            Read read = new Read(decoder);

            decoder.ReadImageBarcodes(0);

            ICImageBarDecoder.BarcodesResult result = Assert.Single(read.Wait().Results);
            Assert.Equal("CYRANIA-QR", result.Text);
            Assert.Equal(ICImageBarcodeType.QRCODE, result.BarcodeType);
        }

        [Fact]
        public void Reads_a_barcode_zone_into_its_annotation()
        {
            ICImageManager manager = Manager(Page(Tuple.Create(Barcode(ZXing.BarcodeFormat.CODE_128, "IN-THE-ZONE", 400, 100), new Point(100, 100)),
                                                 Tuple.Create(Barcode(ZXing.BarcodeFormat.CODE_128, "OUTSIDE", 400, 100), new Point(100, 700))));
            ICBarcodeZoneAnnotation zone = new ICBarcodeZoneAnnotation { X = 80, Y = 80, Width = 460, Height = 160, ZoneID = 7 };
            ICImageBarDecoder decoder = new ICImageBarDecoder(manager, "BARCODE8");
            Read read = new Read(decoder);

            decoder.ReadImageBarcodeZones(new List<ICImageBarDecoder.ImageBarcodeZone> { new ICImageBarDecoder.ImageBarcodeZone(zone, 0) });

            ICImageBarDecoder.BarcodesResult result = Assert.Single(read.Wait().Results);
            Assert.Equal("IN-THE-ZONE", result.Text);
            Assert.Equal(7, result.ZoneID);
            Assert.Equal("IN-THE-ZONE", zone.BarcodeResult);
        }

        [Fact]
        public void An_aborted_read_stops_after_the_page_being_read_and_reports_it()
        {
            Bitmap page = Page(Tuple.Create(Barcode(ZXing.BarcodeFormat.CODE_128, "FIRST", 400, 100), new Point(200, 500)));
            ICImageManager manager = Manager(page, page);
            ICImageBarDecoder decoder = new ICImageBarDecoder(manager, "BARCODE8");
            Read read = new Read(decoder);
            decoder.ScanResult += (sender, result) => decoder.AbortBarcodeRead();

            decoder.ReadImageBarcodes();

            read.Wait();
            Assert.False(read.Finished);
            Assert.NotEmpty(read.Message);
            Assert.Single(read.Results);
        }

        [Fact]
        public void Encodes_a_barcode_into_the_manager_that_then_reads_back()
        {
            ICImageManager manager = new ICImageManager(null, "key", "BARCODE8");
            ICImageBarCoder coder = new ICImageBarCoder(manager, "BARCODE8")
            {
                EncodeBarcodeType = SharedBarcodeType.CODE128,
                BarcodeValue = "ENCODED-42",
                HeaderValue = "Header",
                ShowHeader = true,
                ShowFooter = true,
                Width = 500,
                Height = 160
            };

            Assert.True(coder.EncodeBarcode(), coder.LastError);

            Assert.Equal(1, manager.PageCount);
            Assert.Equal(500, manager.ICImage.ImagePages[0].Page.Width);
            ICImageBarDecoder decoder = new ICImageBarDecoder(manager, "BARCODE8") { BarcodeSearchMode = ICImageBarDecoder.SearchMode.Extensive };
            Read read = new Read(decoder);
            decoder.ReadImageBarcodes(0);
            ICImageBarDecoder.BarcodesResult result = Assert.Single(read.Wait().Results);
            Assert.Equal("ENCODED-42", result.Text);
            Assert.Equal(ICImageBarcodeType.CODE128, result.BarcodeType);
        }

        [Fact]
        public void A_value_the_type_cannot_hold_is_refused_with_its_reason()
        {
            ICImageManager manager = new ICImageManager(null, "key", "BARCODE8");
            ICImageBarCoder coder = new ICImageBarCoder(manager, "BARCODE8") { EncodeBarcodeType = SharedBarcodeType.EAN13, BarcodeValue = "NOT DIGITS" };

            Assert.False(coder.EncodeBarcode());
            Assert.NotEmpty(coder.LastError);
            Assert.Equal(0, manager.PageCount);
        }
    }
}
