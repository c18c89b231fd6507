using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Collections;
using CyraNia.SL.Imaging;
using CyraNia.Imaging.Contracts;

namespace CyraNia.SL.Imaging
{
    public partial class ImgBarDecoder
    {
        /// <summary>
        /// ImageBarDecoder selection rectangle
        /// </summary>
        public class SelectionRectangle
        {
            /// <summary>
            /// Point and Size are value types, so with the one-argument constructor the size
            /// defaults to 0 by 0.
            /// </summary>
            private Point selectionLocation;
            private Size selectionSize;

            /// <summary>
            /// Initilizes a new instance of the Selectin rectangle class
            /// </summary>
            /// <param name="SelectionLocation"></param>
            public SelectionRectangle(Point SelectionLocation) { this.selectionLocation = SelectionLocation; }

            /// <summary>
            /// Initilizes a new instance of the Selectin rectangle class
            /// </summary>
            /// <param name="SelectionLocation"></param>
            /// <param name="SelectionSize"></param>
            public SelectionRectangle(Point SelectionLocation, Size SelectionSize) { this.selectionLocation = SelectionLocation; this.selectionSize = SelectionSize; }

            /// <summary>
            /// Represents the selection rectangle location
            /// </summary>
            public Point SelectionLocation { get { return this.selectionLocation; } set { this.selectionLocation = value; } }

            /// <summary>
            /// Represents the selection rectangle size
            /// </summary>
            public Size SelectionSize { get { return this.selectionSize; } set { this.selectionSize = value; } }
        }

        /// <summary>
        /// ImgBarDecoder barcodes result
        /// </summary>
        public class BarcodesResult
        {
            /// <summary>
            /// The fields are set only through the internal setters, so results are read-only to
            /// callers outside the assembly.
            /// </summary>
            private string barcodeText;
            /// <summary>
            /// This holds the length of the decoded text, not a count of barcodes.
            /// </summary>
            private int barcodeCount;
            /// <summary>
            /// The zone is meaningful only for zone reads. Other results keep the default of 0.
            /// </summary>
            private int zoneID;
            /// <summary>
            /// The page comes from the server message; no conversion between zero- and one-based
            /// numbering is done here.
            /// </summary>
            private int barcodePage;

            /// <summary>
            /// This holds the raw value sent by the service, cast to the local enum. A value with
            /// no named member is kept as is.
            /// </summary>
            private ImgBarDecoder.ICImageBarcodeType barcodeType;
            private ImgBarDecoder.ICImageBarcodeOrientation barcodeOrientation;

            /// <summary>
            /// Represents the barcode text value.
            /// </summary>
            public string Text { get { return this.barcodeText; } }

            /// <summary>
            /// Sets the barcode text value.
            /// </summary>
            /// <param name="Text"></param>
            internal void SetText(string Text) { this.barcodeText = Text; }

            /// <summary>
            /// Represents the barcode count length.
            /// </summary>
            public int Count { get { return this.barcodeCount; } }

            /// <summary>
            /// Sets the barcode result count.
            /// </summary>
            /// <param name="Count"></param>
            internal void SetCount(int Count) { this.barcodeCount = Count; }

            /// <summary>
            /// Represents the barcode zone ID value.
            /// </summary>
            public int ZoneID { get { return this.zoneID; } }

            /// <summary>
            /// Sets the barcode zone ID.
            /// </summary>
            /// <param name="ZoneID"></param>
            internal void SetZoneID(int ZoneID) { this.zoneID = ZoneID; }
            
            /// <summary>
            /// Represents the barcode page index.
            /// </summary>
            public int PageIndex { get { return this.barcodePage; } }

            /// <summary>
            /// Sets the barcode page.
            /// </summary>
            /// <param name="Page"></param>
            internal void SetPage(int Page) { this.barcodePage = Page; }

            /// <summary>
            /// Represents the barcode type.
            /// </summary>
            public ImgBarDecoder.ICImageBarcodeType BarcodeType { get { return this.barcodeType; } }

            /// <summary>
            /// Sets the barcode type.
            /// </summary>
            /// <param name="BarcodeType"></param>
            internal void SetBarcodeType(ImgBarDecoder.ICImageBarcodeType BarcodeType) { this.barcodeType = BarcodeType; }

            /// <summary>
            /// Represents the barcode orientation.
            /// </summary>
            public ImgBarDecoder.ICImageBarcodeOrientation BarcodeOrientation { get { return this.barcodeOrientation; } }

            /// <summary>
            /// Sets the barcode orientation.
            /// </summary>
            /// <param name="BarcodeOrientation"></param>
            internal void SetBarcodeOrientation(ImgBarDecoder.ICImageBarcodeOrientation BarcodeOrientation) { this.barcodeOrientation = BarcodeOrientation; }


        }

        /// <summary>
        /// ImgBarDecoder Barcodes Result Collection
        /// </summary>
        public class BarcodesResultCollection : IEnumerable
        {
            /// <summary>
            /// Results are kept in arrival order, and no duplicate check is made.
            /// </summary>
            private List<BarcodesResult> intBarcodesResult = new List<BarcodesResult>();

            /// <summary>
            /// Represents the barcode result collection length
            /// </summary>
            public int Count { get { return this.intBarcodesResult.Count; } }

            /// <summary>
            /// Represents the barcode indexed result
            /// </summary>
            /// <param name="Index"></param>
            /// <returns></returns>
            public BarcodesResult this[int Index]
            {
                // Indexing follows List rules: an index below zero or at or above Count throws
                // ArgumentOutOfRangeException.
                get { return this.intBarcodesResult[Index]; }
            }

            /// <summary>
            /// Sets the barcode result
            /// </summary>
            /// <param name="Result"></param>
            internal void SetResult(BarcodesResult Result)
            {
                this.intBarcodesResult.Add(Result);
            }

            /// <summary>
            /// Sets the barcode result from its text and type
            /// </summary>
            /// <param name="Result"></param>
            /// <param name="BarcodeType"></param>
            internal void SetResult(string Result, ImgBarDecoder.ICImageBarcodeType BarcodeType)
            {
                // This overload leaves the zone, page and orientation at their defaults. A null
                // Result throws on Length before anything is added.
                BarcodesResult result = new BarcodesResult();
                result.SetText(Result);
                result.SetCount(Result.Length);
                result.SetBarcodeType(BarcodeType);
                this.intBarcodesResult.Add(result);
            }

            /// <summary>
            /// Sets the barcode result from its text, zone and type
            /// </summary>
            /// <param name="Result"></param>
            /// <param name="ZoneID"></param>
            /// <param name="BarcodeType"></param>
            internal void SetResult(string Result, int ZoneID, ImgBarDecoder.ICImageBarcodeType BarcodeType)
            {
                // Page and orientation stay at their defaults, and a null Result throws before the
                // add.
                BarcodesResult result = new BarcodesResult();
                result.SetText(Result);
                result.SetCount(Result.Length);
                result.SetZoneID(ZoneID);
                result.SetBarcodeType(BarcodeType);
                this.intBarcodesResult.Add(result);
            }

            /// <summary>
            /// Enumerates the barcode result collection
            /// </summary>
            /// <returns></returns>
            public IEnumerator GetEnumerator()
            {
                // The non-generic enumerator yields objects, so callers must cast each item to
                // BarcodesResult.
                return this.intBarcodesResult.GetEnumerator();
            }
        }
    }
}
