using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using CyraNia.Shared.ImgBarcodes;

namespace CyraNia.Imaging.Models
{
    /// <summary>
    /// The object used to provide required values in barcoding process.
    /// </summary>
    [DataContract(Name = "ICImageBarCoderValues", Namespace = "urn:ic.vendor.example")]
    public class ICImageBarCoderValues
    {
        /// <summary>
        /// Empty strings are the defaults for new objects only; a deserialized instance missing a
        /// string member holds null.
        /// </summary>
        private string barcodeValue = string.Empty;
        private string headerValue = string.Empty;
        /// <summary>
        /// Any is the default type, so a request built with new and not changed names no specific
        /// symbology to encode.
        /// </summary>
        private CyraNia.Shared.ImgBarcodes.ICImageBarcodeType encodeBarcodeType = CyraNia.Shared.ImgBarcodes.ICImageBarcodeType.Any;
        /// <summary>
        /// Result and conversion are plain strings alongside the inputs, so one object can carry
        /// both the request and its output.
        /// </summary>
        private string encodedBarcodeResult = string.Empty;
        private string encodedBarcodeConversion = string.Empty;
        /// <summary>
        /// Colors are carried as free text with no parsing or check here; an empty string is the
        /// default for both.
        /// </summary>
        private string encodeForeColor = string.Empty;
        private string encodeBackColor = string.Empty;
        /// <summary>
        /// Width and height start at 0, and nothing here rejects 0 or negative values, so consumers
        /// must decide what those mean.
        /// </summary>
        private int barcodeWidth = 0;
        private int barcodeHeight = 0;
        /// <summary>
        /// Both flags default to false, and deserialization with the member absent also gives
        /// false, so new and deserialized instances agree here.
        /// </summary>
        private bool showFooter = false;
        private bool showHeader = false;
        /// <summary>
        /// Stored as text, so leading zeros in a code survive unchanged, unlike an integer field.
        /// </summary>
        private string manufacturerCode = string.Empty;

        /// <summary>
        /// Gets or sets the barcode value.
        /// </summary>
        /// <value>
        /// The value of the barcode value.
        /// </value>
        [DataMember]
        public string BarcodeValue
        {
            // NoInlining keeps each accessor a separate call; the stored value is returned and
            // assigned unchanged.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return barcodeValue; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { barcodeValue = value; }
        }

        /// <summary>
        /// Gets or sets the header value.
        /// </summary>
        /// <value>
        /// The value of the barcode header.
        /// </value>
        [DataMember]
        public string HeaderValue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return headerValue; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { headerValue = value; }
        }

        /// <summary>
        /// Gets or sets the type of the barcode to encode.
        /// </summary>
        /// <value>
        /// The type of the encode barcode.
        /// </value>
        [DataMember]
        public CyraNia.Shared.ImgBarcodes.ICImageBarcodeType EncodeBarcodeType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return encodeBarcodeType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { encodeBarcodeType = value; }
        }

        /// <summary>
        /// Gets or sets the encoded barcode result.
        /// </summary>
        /// <value>
        /// The possible encoded barcode types.
        /// </value>
        [DataMember]
        public string EncodedBarcodeResult
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return encodedBarcodeResult; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { encodedBarcodeResult = value; }
        }

        /// <summary>
        /// Gets or sets the encoded barcode conversion.
        /// </summary>
        /// <value>
        /// The possible encoded barcode conversions.
        /// </value>
        [DataMember]
        public string EncodedBarcodeConversion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return encodedBarcodeConversion; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { encodedBarcodeConversion = value; }
        }

        /// <summary>
        /// Gets or sets the color of the encode fore.
        /// </summary>
        /// <value>
        /// The value of the encode fore color.
        /// </value>
        [DataMember]
        public string EncodeForeColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return encodeForeColor; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { encodeForeColor = value; }
        }

        /// <summary>
        /// Gets or sets the color of the encode back.
        /// </summary>
        /// <value>
        /// The value of the encode back color.
        /// </value>
        [DataMember]
        public string EncodeBackColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return encodeBackColor; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { encodeBackColor = value; }
        }

        /// <summary>
        /// Gets or sets the width of the barcode.
        /// </summary>
        /// <value>
        /// The number of the barcode width.
        /// </value>
        [DataMember]
        public int BarcodeWidth
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return barcodeWidth; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { barcodeWidth = value; }
        }

        /// <summary>
        /// Gets or sets the height of the barcode.
        /// </summary>
        /// <value>
        /// The number of the barcode height.
        /// </value>
        [DataMember]
        public int BarcodeHeight
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return barcodeHeight; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { barcodeHeight = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show footer].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [show footer]; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool ShowFooter
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return showFooter; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { showFooter = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show header].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [show header]; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool ShowHeader
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return showHeader; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { showHeader = value; }
        }

        /// <summary>
        /// Gets or sets the manufacturer code.
        /// </summary>
        /// <value>
        /// The manufacturer code value.
        /// </value>
        [DataMember]
        public string ManufacturerCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return manufacturerCode; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { manufacturerCode = value; }
        }
    }
}
