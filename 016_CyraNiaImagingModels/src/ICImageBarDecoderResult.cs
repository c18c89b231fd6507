using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using CyraNia.Shared.ImgBarcodes;

namespace CyraNia.Imaging.Models
{
    /// <summary>
    /// A class representing the result of a barcode decoding.
    /// </summary>
    [DataContract(Name = "ICImageBarDecoderResult", Namespace = "urn:ic.vendor.example")]
    public class ICImageBarDecoderResult
    {
        /// <summary>
        /// As with the options class, these initializers are skipped on deserialization, so an
        /// absent member gives null, 0 or the enum's zero value rather than these defaults.
        /// </summary>
        private ICRectangle barcodePosition = new ICRectangle();
        private int zoneId = 0;
        /// <summary>
        /// Starts empty rather than null only for objects created with new; readers of a
        /// deserialized result should still allow null.
        /// </summary>
        private string barcodeResult = string.Empty;
        /// <summary>
        /// Defaults to 1 while the zone id defaults to 0, so a fresh result already points at page
        /// 1 even before any barcode is recorded.
        /// </summary>
        private int selectedPage = 1;
        /// <summary>
        /// Any is the default type and orientation of a new result, so a result that was never
        /// filled in does not name a specific type.
        /// </summary>
        private CyraNia.Shared.ImgBarcodes.ICImageBarcodeType barcodeResultType = CyraNia.Shared.ImgBarcodes.ICImageBarcodeType.Any;
        private CyraNia.Shared.ImgBarcodes.ICImageBarcodeOrientation barcodeResultOrientation = CyraNia.Shared.ImgBarcodes.ICImageBarcodeOrientation.Any;

        /// <summary>
        /// Gets or sets the barcode position in the document.
        /// </summary>
        /// <value>
        /// The value of the barcode position.
        /// </value>
        [DataMember]
        public ICRectangle BarcodePosition
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return barcodePosition; }
            // The rectangle is stored by reference, so changing the assigned instance later also
            // changes this result's position.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { barcodePosition = value; }
        }

        /// <summary>
        /// Gets or sets the internal id of the zone containing the barcode.
        /// </summary>
        /// <value>
        /// The internal id of the zone containing the barcode.
        /// </value>
        [DataMember]
        public int ZoneID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return zoneId; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { zoneId = value; }
        }

        /// <summary>
        /// Gets or sets the barcode result.
        /// </summary>
        /// <value>
        /// The value of the barcode characteres.
        /// </value>
        [DataMember]
        public string BarcodeResult
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return barcodeResult; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { barcodeResult = value; }
        }

        /// <summary>
        /// Gets or sets the number of the page where the barcode is found.
        /// </summary>
        /// <value>
        /// The value of the barcode page.
        /// </value>
        [DataMember]
        public int SelectedPage
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return selectedPage; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { selectedPage = value; }
        }

        /// <summary>
        /// Gets or sets the barcode result type.
        /// </summary>
        /// <value>
        /// The value of the barcode result type.
        /// </value>
        [DataMember]
        public CyraNia.Shared.ImgBarcodes.ICImageBarcodeType BarcodeResultType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return barcodeResultType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { barcodeResultType = value; }
        }

        /// <summary>
        /// Gets or sets the barcode result orientation.
        /// </summary>
        /// <value>
        /// The value of the barcode result orientation.
        /// </value>
        [DataMember]
        public CyraNia.Shared.ImgBarcodes.ICImageBarcodeOrientation BarcodeResultOrientation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return barcodeResultOrientation; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { barcodeResultOrientation = value; }
        }
    }
}
