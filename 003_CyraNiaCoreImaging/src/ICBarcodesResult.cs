/*
 * Holds the outcome of barcode work: ICBarcodesResult describes one decoded barcode,
 * ICBarcodesResultCollection gathers them, and ICBarcodeEncodeResult carries the output of making
 * a barcode. Only code in the same assembly can fill these, because the collection's Add overloads
 * and most setters are internal, so outside callers get a mostly read-only view. The collection
 * creates its list lazily on the first Add and drops repeats as they arrive. It compares each new
 * find against every stored one, so adding n finds costs on the order of n squared comparisons.
 */
using System;

using System.Collections.Generic;
using System.Linq;

using System.Drawing;

namespace CyraNia.Core.Imaging
{
    /// <summary>
    /// One barcode find. Fields start as empty, zero, None and Horizontal, so a result built by the
    /// text-only Add keeps Rectangle.Empty as its position.
    /// </summary>
    public class ICBarcodesResult
    {
        private string Text_ = string.Empty;
        private int Count_ = 0;

        private int ZoneID_ = 0;
        private int PageIndex_ = 0;

        private ICImageBarcodeType BarcodeType_ = ICImageBarcodeType.None;
        private ICImageBarcodeOrientation BarcodeOrientation_ = ICImageBarcodeOrientation.Horizontal;

        private Rectangle BarcodePosition_ = Rectangle.Empty;
        
        public string Text
        {
            get { return this.Text_; }
            internal set { this.Text_ = value; }
        }

        public int Count
        {
            get { return this.Count_; }
            internal set { this.Count_ = value; }
        }

        public int ZoneID
        {
            get { return this.ZoneID_; }
            internal set { this.ZoneID_ = value; }
        }

        public int PageIndex
        {
            get { return this.PageIndex_; }
            internal set { this.PageIndex_ = value; }
        }

        public ICImageBarcodeType BarcodeType
        {
            get { return this.BarcodeType_; }
            internal set { this.BarcodeType_ = value; }
        }

        /// <summary>
        /// Unlike the other properties, orientation and position can also be set from outside the
        /// assembly.
        /// </summary>
        public ICImageBarcodeOrientation BarcodeOrientation
        {
            get { return this.BarcodeOrientation_; }
            set { this.BarcodeOrientation_ = value; }
        }
        
        public Rectangle BarcodePosition
        {
            get { return this.BarcodePosition_; }
            set { this.BarcodePosition_ = value; }
        }
    }



    /// <summary>
    /// Read-only to outside callers. Its list stays null until the first Add, and Count, the
    /// indexer and GetEnumerator all treat that as empty.
    /// </summary>
    public class ICBarcodesResultCollection : System.Collections.IEnumerable
    {
        List<ICBarcodesResult> CollectionList = null;
        
        public int Count
        {
            get
            {
                if (CollectionList == null)
                    return 0;
                else
                    return CollectionList.Count;
            }
        }

        public ICBarcodesResult this[int Index]
        {
            get
            {
                // An index out of range gives null instead of throwing, so callers must check the
                // result.
                if (this.CollectionList != null && Index >= 0 && Index < CollectionList.Count)
                    return CollectionList[Index];
                else
                    return null;
            }
        }

        internal void Add(ICBarcodesResult barcodesResult)
        {
            // The list is created before the null check, so adding null still gives a never-used
            // collection an empty list.
            if (CollectionList == null)
                CollectionList = new List<ICBarcodesResult>();

            if (barcodesResult == null)
                return;
            
            // Text plays no part here: a find is dropped if its rectangle intersects a stored one
            // of the same type, orientation and page. Two results that both hold Rectangle.Empty
            // do not intersect each other, because IntersectsWith needs a positive overlap, so
            // such results are both kept.
            for (int i = 0; i < CollectionList.Count; i++)
            {
                if (barcodesResult.BarcodePosition.IntersectsWith(CollectionList[i].BarcodePosition) == true &&
                    barcodesResult.BarcodeType == CollectionList[i].BarcodeType &&
                    barcodesResult.BarcodeOrientation == CollectionList[i].BarcodeOrientation &&
                    barcodesResult.PageIndex == CollectionList[i].PageIndex)
                    return;
            }

            CollectionList.Add(barcodesResult);
        }

        internal void Add(string barcodeText, ICImageBarcodeType barcodeType)
        {
            // Uses page 0, so the same text found on other pages is a separate entry.
            Add(barcodeText, 0, barcodeType);
        }

        internal void Add(string barcodeText, int pageIndex, ICImageBarcodeType barcodeType)
        {
            if (CollectionList == null)
                CollectionList = new List<ICBarcodesResult>();

            // Repeats are judged by text, page and type only. Position and orientation are left at
            // their defaults.
            for (int i = 0; i < CollectionList.Count; i++)
            {
                if (CollectionList[i].Text == barcodeText && CollectionList[i].PageIndex == pageIndex &&
                    CollectionList[i].BarcodeType == barcodeType)
                    return;
            }
            ICBarcodesResult barcodesResult_ = new ICBarcodesResult();
            barcodesResult_.Text = barcodeText;
            barcodesResult_.PageIndex = pageIndex;
            barcodesResult_.BarcodeType = barcodeType;
            CollectionList.Add(barcodesResult_);
        }

        /// <summary>
        /// A find is skipped if it overlaps an earlier one with the same type and orientation, on
        /// the same page and whatever its text.
        /// </summary>
        internal void Add(string barcodeText, int pageIndex, ICImageBarcodeType barcodeType, ICImageBarcodeOrientation barcodeOrientation, Rectangle barcodeRectangle)
        {
            if (CollectionList == null)
                CollectionList = new List<ICBarcodesResult>();

            for (int i = 0; i < CollectionList.Count; i++)
            {
                if (barcodeRectangle.IntersectsWith(CollectionList[i].BarcodePosition) == true && 
                    CollectionList[i].BarcodeType == barcodeType && CollectionList[i].BarcodeOrientation == barcodeOrientation &&
                    CollectionList[i].PageIndex == pageIndex)
                    return;

                // Needed for finds whose rectangles have no area. With text X on page 0 and both
                // positions Rectangle.Empty, IntersectsWith gives false because 0 < 0 + 0 fails,
                // so only this exact match, text included, stops the second copy.
                if (CollectionList[i].PageIndex == pageIndex && CollectionList[i].Text == barcodeText && 
                    CollectionList[i].BarcodeType == barcodeType && CollectionList[i].BarcodeOrientation == barcodeOrientation &&
                    CollectionList[i].BarcodePosition == barcodeRectangle)
                    return;
            }
            
            ICBarcodesResult barcodesResult_ = new ICBarcodesResult();
            barcodesResult_.Text = barcodeText;
            barcodesResult_.PageIndex = pageIndex;

            barcodesResult_.BarcodeType = barcodeType;
            barcodesResult_.BarcodeOrientation = barcodeOrientation;

            barcodesResult_.BarcodePosition = barcodeRectangle;            

            CollectionList.Add(barcodesResult_);
        }
        

        public System.Collections.IEnumerator GetEnumerator()
        {
            if (this.CollectionList == null)
                return new List<ICBarcodesResult>().GetEnumerator();

            return this.CollectionList.GetEnumerator();
        }
    }



    /// <summary>
    /// Output of producing a barcode. Status starts false and the strings start empty, while the
    /// bitmap, bytes and stream start null. The setters are internal, so only assembly code fills
    /// them.
    /// </summary>
    public class ICBarcodeEncodeResult
    {
        private bool Status_ = false;
        private string ErrorDescription_ = string.Empty;
        private string BarcodeFilePath_ = string.Empty;

        private Bitmap BarcodeBitmap_ = null;
        private byte[] BarcodeByteArray_ = null;

        private string BarcodeBase64_ = string.Empty;
        private System.IO.Stream BarcodeStream_ = null;                


        public bool Status
        {
            get { return this.Status_; }
            internal set { this.Status_ = value; }
        }


        public string ErrorDescription
        {
            get { return this.ErrorDescription_; }
            internal set { this.ErrorDescription_ = value; }
        }


        public string BarcodeFilePath
        {
            get { return this.BarcodeFilePath_; }
            internal set { this.BarcodeFilePath_ = value; }
        }


        public Bitmap BarcodeBitmap
        {
            get { return this.BarcodeBitmap_; }
            internal set { this.BarcodeBitmap_ = value; }
        }


        public byte[] BarcodeByteArray
        {
            get { return this.BarcodeByteArray_; }
            internal set { this.BarcodeByteArray_ = value; }
        }


        public string BarcodeBase64
        {
            get { return this.BarcodeBase64_; }
            internal set { this.BarcodeBase64_ = value; }
        }


        public System.IO.Stream BarcodeStream
        {
            get { return this.BarcodeStream_; }
            internal set { this.BarcodeStream_ = value; }
        }
    }
}
