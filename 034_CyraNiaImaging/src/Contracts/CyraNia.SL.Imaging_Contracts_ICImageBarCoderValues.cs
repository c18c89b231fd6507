/*
 * Declares the serializable settings object for barcode encoding, with twelve data members: a
 * barcode value string, height and width, two color strings, header and footer switches, a header
 * string, a manufacturer code, an encode type and two byte arrays. Every property is a plain
 * pass-through with no validation, so sizes and the format of the color strings are not checked
 * here. No member sets Order, so DataContractSerializer writes the elements in alphabetical order
 * of property name. Adding or renaming a property therefore changes the XML shape that both
 * endpoints must share.
 */
#pragma warning disable 1591

namespace CyraNia.Imaging.Contracts {
    using System.Runtime.Serialization;
    
    
    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:ic.cyrania.net", Name="ICImageBarCoderValues")]
    public class ICImageBarCoderValues {
        
        private string BarcodeValueField;
        
        /// <summary>
        /// BarcodeHeight and BarcodeWidth are plain ints that hold 0 when unset or when missing
        /// from incoming XML, and nothing here rejects zero or negative sizes.
        /// </summary>
        private int BarcodeHeightField;
        
        private int BarcodeWidthField;
        
        /// <summary>
        /// Both color fields are free-form strings, and this class does no parsing or format check
        /// on them.
        /// </summary>
        private string EncodeBackColorField;
        
        /// <summary>
        /// DataContractSerializer writes byte arrays as base64 text, so their XML size is about
        /// four thirds of the raw length; for example, 3,000 bytes become 4,000 characters.
        /// </summary>
        private byte[] EncodedBarcodeConversionField;
        
        /// <summary>
        /// The enum travels by member name, so sender and receiver need matching names for each
        /// value they exchange.
        /// </summary>
        private CyraNia.Shared.ImgBarcodes.ICImageBarcodeType EncodeBarcodeTypeField;
        
        private byte[] EncodedBarcodeResultField;
        
        private string EncodeForeColorField;
        
        private string HeaderValueField;
        
        private string ManufacturerCodeField;
        
        /// <summary>
        /// ShowFooter and ShowHeader are false both for a new object and when their elements are
        /// absent on deserialization.
        /// </summary>
        private bool ShowFooterField;
        
        private bool ShowHeaderField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BarcodeValue {
            get {
                return this.BarcodeValueField;
            }
            set {
                this.BarcodeValueField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int BarcodeHeight {
            get {
                return this.BarcodeHeightField;
            }
            set {
                this.BarcodeHeightField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int BarcodeWidth {
            get {
                return this.BarcodeWidthField;
            }
            set {
                this.BarcodeWidthField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EncodeBackColor {
            get {
                return this.EncodeBackColorField;
            }
            set {
                this.EncodeBackColorField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] EncodedBarcodeConversion {
            // The getter hands out the stored array itself, not a copy, so a caller that writes
            // into it changes this object's contents.
            get {
                return this.EncodedBarcodeConversionField;
            }
            set {
                this.EncodedBarcodeConversionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public CyraNia.Shared.ImgBarcodes.ICImageBarcodeType EncodeBarcodeType {
            get {
                return this.EncodeBarcodeTypeField;
            }
            set {
                this.EncodeBarcodeTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] EncodedBarcodeResult {
            get {
                return this.EncodedBarcodeResultField;
            }
            set {
                this.EncodedBarcodeResultField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EncodeForeColor {
            get {
                return this.EncodeForeColorField;
            }
            set {
                this.EncodeForeColorField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string HeaderValue {
            get {
                return this.HeaderValueField;
            }
            set {
                this.HeaderValueField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ManufacturerCode {
            get {
                return this.ManufacturerCodeField;
            }
            set {
                this.ManufacturerCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ShowFooter {
            get {
                return this.ShowFooterField;
            }
            set {
                this.ShowFooterField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ShowHeader {
            get {
                return this.ShowHeaderField;
            }
            set {
                this.ShowHeaderField = value;
            }
        }
    }
}

#pragma warning restore 1591
