using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using CyraNia.Shared.ImgBarcodes;

namespace CyraNia.Imaging.Models
{
    /// <summary>
    /// A class representing barcode decoding on a document.
    /// </summary>
    [DataContract(Name = "ICImageBarDecoderValues", Namespace = "urn:ic.vendor.example")]
    public class ICImageBarDecoderValues
    {
        /// <summary>
        /// Initializers do not run when DataContractSerializer builds this object, so a
        /// deserialized instance whose payload omits a list gets null here, not an empty list.
        /// </summary>
        private List<CyraNia.Shared.ImgBarcodes.ICImageBarcodeType> imageBarcodeTypes = new List<CyraNia.Shared.ImgBarcodes.ICImageBarcodeType>();
        private List<CyraNia.Shared.ImgBarcodes.ICImageBarcodeOrientation> imageBarcodeOrientations = new List<CyraNia.Shared.ImgBarcodes.ICImageBarcodeOrientation>();
        /// <summary>
        /// The first-page default holds only for objects created with new; a deserialized instance
        /// missing this member gets the enum's zero value instead.
        /// </summary>
        private CyraNia.Shared.ImgBarcodes.ICImageBarcodePageType imageBarcodePageType = CyraNia.Shared.ImgBarcodes.ICImageBarcodePageType.FirstPage;
        /// <summary>
        /// The default rectangle comes from its own constructor, so its extent depends on
        /// ICRectangle and not on the page being read.
        /// </summary>
        private ICRectangle selectionRectangle = new ICRectangle();
        /// <summary>
        /// Results travel in the same object as the options, so one instance can carry the request
        /// to the server and the found barcodes back.
        /// </summary>
        private List<ICImageBarDecoderResult> barDecoderResult = new List<ICImageBarDecoderResult>();
        /// <summary>
        /// The true defaults here and below apply only to new instances; a payload without these
        /// members leaves them false after deserialization.
        /// </summary>
        private bool stopOnFirstResult = true;
        private ICImageBarcodeSearchMode imageBarcodeSearchMode = ICImageBarcodeSearchMode.SearchAll;
        private bool enableCheckDigit = true;
        private bool closeImageOnFinish = true;

        /// <summary>
        /// Gets or sets the ImageBarcodeTypes that can be detected in the current document or image.
        /// </summary>
        /// <value>
        /// The list of barcode type to detect.
        /// </value>
        [DataMember]
        public List<CyraNia.Shared.ImgBarcodes.ICImageBarcodeType> ImageBarcodeTypes
        {
            // NoInlining keeps every accessor in this class a real method call, so each one shows
            // up in stack traces and profiles; it does not change what the accessor returns.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return imageBarcodeTypes; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { imageBarcodeTypes = value; }
        }

        /// <summary>
        /// Gets or sets the ImageBarcodeOrientations that can be detected in the current document or image.
        /// </summary>
        /// <value>
        /// The list of barcode orientation to detect.
        /// </value>
        [DataMember]
        public List<CyraNia.Shared.ImgBarcodes.ICImageBarcodeOrientation> ImageBarcodeOrientations
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return imageBarcodeOrientations; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { imageBarcodeOrientations = value; }
        }

        /// <summary>
        /// Gets or sets the pages to detect barcode.
        /// </summary>
        /// <value>
        /// The Pages to detect barcodes.
        /// </value>
        [DataMember]
        public CyraNia.Shared.ImgBarcodes.ICImageBarcodePageType ImageBarcodePageType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return imageBarcodePageType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { imageBarcodePageType = value; }
        }

        /// <summary>
        /// Gets or sets the coordinates of the selection rectangle to detect barcode.
        /// </summary>
        /// <value>
        /// The The coordinates of the selection rectangle.
        /// </value>
        [DataMember]
        public ICRectangle SelectionRectangle
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return selectionRectangle; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { selectionRectangle = value; }
        }

        /// <summary>
        /// Gets or sets all the barcode detected on a document.
        /// </summary>
        /// <value>
        /// The results of the barcode decoding.
        /// </value>
        [DataMember]
        public List<ICImageBarDecoderResult> BarDecoderResult
        {
            // Setting this replaces the whole list reference; earlier references to the old list
            // stay with their holders.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return barDecoderResult; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { barDecoderResult = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [stop on first result].
        /// </summary>
        /// <value>
        ///   <c>true</c> if process has to be stopped if one barcode is found; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool StopOnFirstResult
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return stopOnFirstResult; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { stopOnFirstResult = value; }
        }

        /// <summary>
        /// Gets or sets the image barcode search mode.
        /// </summary>
        /// <value>
        /// The value of the barcode search mode.
        /// </value>
        [DataMember]
        public ICImageBarcodeSearchMode ImageBarcodeSearchMode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return imageBarcodeSearchMode; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { imageBarcodeSearchMode = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [enable check digit].
        /// </summary>
        /// <value>
        ///   <c>true</c> if check digit is enabled; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool EnableCheckDigit
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return enableCheckDigit; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { enableCheckDigit = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [close image on finish].
        /// </summary>
        /// <value>
        ///   <c>true</c> if the image is closed when the process finishes; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool CloseImageOnFinish
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return closeImageOnFinish; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { closeImageOnFinish = value; }
        }
    }
}
