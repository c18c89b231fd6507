/*
 * Declares the serializable object for barcode decoding, which carries several groups of members
 * in one contract. They are lists of barcode types and orientations, a page type, a page number, a
 * selection rectangle and a zone, then switches for stopping on the first result, check digits and
 * extensive search. The object also holds fields named as a single result with its type and
 * orientation, two counters and a finished flag. Properties only store and return values, so no
 * combination of them is checked here. Because no Order is given, elements go on the wire in
 * alphabetical order of property name.
 */
#pragma warning disable 1591

namespace CyraNia.Imaging.Contracts {
    using System.Runtime.Serialization;
    
    
    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:ic.cyrania.net", Name="ICImageBarDecoderValues")]
    public class ICImageBarDecoderValues {
        
        /// <summary>
        /// The two lists start empty for objects built with new, so callers can Add to them
        /// directly. DataContractSerializer does not run field initializers when deserializing, so
        /// a list element missing from the XML leaves the property null rather than empty.
        /// </summary>
        private System.Collections.Generic.List<CyraNia.Shared.ImgBarcodes.ICImageBarcodeType> m_ImageBarcodeTypesField = new System.Collections.Generic.List<CyraNia.Shared.ImgBarcodes.ICImageBarcodeType>();
        
        private System.Collections.Generic.List<CyraNia.Shared.ImgBarcodes.ICImageBarcodeOrientation> m_ImageBarcodeOrientationsField = new System.Collections.Generic.List<CyraNia.Shared.ImgBarcodes.ICImageBarcodeOrientation>();
        
        /// <summary>
        /// Defaults to SelectedPage for new objects; after deserialization with the element absent,
        /// it holds the enum's zero value instead, which need not be SelectedPage.
        /// </summary>
        private CyraNia.Shared.ImgBarcodes.ICImageBarcodePageType m_ImageBarcodePageTypeField = CyraNia.Shared.ImgBarcodes.ICImageBarcodePageType.SelectedPage;
        
        /// <summary>
        /// SelectedPage, ZoneID, ProcessedItem and ProcessedTotal are ints with no range check, and
        /// a new object holds 0 in each.
        /// </summary>
        private int SelectedPageField;
        
        private ICRectangle SelectionRectangleField;
        
        private int ZoneIDField;
        
        private string BarcodeResultField;
        
        /// <summary>
        /// BarcodeResult, BarcodeResultType and BarcodeResultOrientation are single values, not
        /// lists, so the object holds at most one string with one type and one orientation at a
        /// time.
        /// </summary>
        private CyraNia.Shared.ImgBarcodes.ICImageBarcodeType BarcodeResultTypeField;
        
        private CyraNia.Shared.ImgBarcodes.ICImageBarcodeOrientation BarcodeResultOrientationField;
        
        /// <summary>
        /// These are three independent booleans that default to false, and the class enforces no
        /// relation between them.
        /// </summary>
        private bool StopOnFirstResultField;
        
        private bool EnableCheckDigitField;
        
        private bool ExtensiveSearchField;
        
        /// <summary>
        /// ProcessedItem and ProcessedTotal are separate ints, so nothing keeps ProcessedItem at or
        /// below ProcessedTotal. A ratio such as 3 of 10 gives 0.3, but with ProcessedTotal at 0 an
        /// integer division would throw.
        /// </summary>
        private int ProcessedItemField;
        
        private int ProcessedTotalField;
        
        /// <summary>
        /// BarcodeFinished is false both for new objects and when absent from incoming XML.
        /// </summary>
        private bool BarcodeFinishedField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<CyraNia.Shared.ImgBarcodes.ICImageBarcodeType> ImageBarcodeTypes {
            get {
                return this.m_ImageBarcodeTypesField;
            }
            // The setter keeps the caller's list by reference and accepts null. Later changes to
            // that list show through ImageBarcodeTypes, and assigning null replaces the empty
            // default.
            set {
                this.m_ImageBarcodeTypesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<CyraNia.Shared.ImgBarcodes.ICImageBarcodeOrientation> ImageBarcodeOrientations {
            get {
                return this.m_ImageBarcodeOrientationsField;
            }
            // This has the same reference semantics as ImageBarcodeTypes: the passed list is
            // stored, not copied.
            set {
                this.m_ImageBarcodeOrientationsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public CyraNia.Shared.ImgBarcodes.ICImageBarcodePageType ImageBarcodePageType {
            get {
                return this.m_ImageBarcodePageTypeField;
            }
            set {
                this.m_ImageBarcodePageTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int SelectedPage {
            get {
                return this.SelectedPageField;
            }
            set {
                this.SelectedPageField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ICRectangle SelectionRectangle {
            get {
                return this.SelectionRectangleField;
            }
            set {
                this.SelectionRectangleField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ZoneID {
            get {
                return this.ZoneIDField;
            }
            set {
                this.ZoneIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BarcodeResult {
            get {
                return this.BarcodeResultField;
            }
            set {
                this.BarcodeResultField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public CyraNia.Shared.ImgBarcodes.ICImageBarcodeType BarcodeResultType {
            get {
                return this.BarcodeResultTypeField;
            }
            set {
                this.BarcodeResultTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public CyraNia.Shared.ImgBarcodes.ICImageBarcodeOrientation BarcodeResultOrientation {
            get {
                return this.BarcodeResultOrientationField;
            }
            set {
                this.BarcodeResultOrientationField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool StopOnFirstResult {
            get {
                return this.StopOnFirstResultField;
            }
            set {
                this.StopOnFirstResultField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool EnableCheckDigit {
            get {
                return this.EnableCheckDigitField;
            }
            set {
                this.EnableCheckDigitField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ExtensiveSearch {
            get {
                return this.ExtensiveSearchField;
            }
            set {
                this.ExtensiveSearchField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ProcessedItem {
            get {
                return this.ProcessedItemField;
            }
            set {
                this.ProcessedItemField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ProcessedTotal {
            get {
                return this.ProcessedTotalField;
            }
            set {
                this.ProcessedTotalField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool BarcodeFinished {
            get {
                return this.BarcodeFinishedField;
            }
            set {
                this.BarcodeFinishedField = value;
            }
        }
    }
}

#pragma warning restore 1591
