/*
 * Holds the settings for one barcode read: the symbology, the orientation, the page choice, the
 * page number, a rectangle, a zone and a stop-on-first flag. It also holds a result string, two
 * item counts and a finished flag. Each property reads or writes its own backing field with no
 * checks, so any mix of values is accepted here and range rules belong to whoever consumes the
 * object. DataContractSerializer works through the properties, not the fields, under the contract
 * namespace and name set on the class.
 */
namespace CyraNia.Imaging.Contracts { 
    using System.Runtime.Serialization;
    
    
    /// <summary>
    /// None of the DataMember attributes below sets a Name or an Order. Each wire element is
    /// therefore named after its property, and the serializer writes the elements in alphabetical
    /// order. Renaming a property breaks exchange with any peer that uses this contract namespace
    /// and name.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:ic.cyrania.net", Name="ICImageBarcodeValues")]
    public class ICImageBarcodeValues : object {
        
        private bool BarcodeFinishedField;
        
        private string BarcodeResultField;
        
        /// <summary>
        /// Starts at 0, which is LeftToRight, not Auto (-1), so automatic orientation has to be set
        /// explicitly.
        /// </summary>
        private CyraNia.Imaging.ICImageBarcodeOrientation ImageBarcodeOrientationField;
        
        /// <summary>
        /// This initializer runs only when the object is built with new. DataContractSerializer
        /// creates instances without running constructors or field initializers, so a received
        /// message that omits this member yields AllPages (0), not SelectedPage.
        /// </summary>
        private CyraNia.Imaging.ICImageBarcodePageType ImageBarcodePageTypeField = CyraNia.Imaging.ICImageBarcodePageType.SelectedPage;
        
        private CyraNia.Imaging.ICImageBarcodeType ImageBarcodeTypeField;
        
        private int ProcessedItemField;
        
        private int ProcessedTotalField;
        
        private int SelectedPageField;
        
        private CyraNia.Imaging.Contracts.ICRectangle SelectionRectangleField;
        
        private bool StopOnFirstResultField;
        
        private int ZoneIDField;
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public CyraNia.Imaging.ICImageBarcodeType ImageBarcodeType {
            get {
                return this.ImageBarcodeTypeField;
            }
            set {
                this.ImageBarcodeTypeField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public CyraNia.Imaging.ICImageBarcodeOrientation ImageBarcodeOrientation {
            get {
                return this.ImageBarcodeOrientationField;
            }
            set {
                this.ImageBarcodeOrientationField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public CyraNia.Imaging.ICImageBarcodePageType ImageBarcodePageType {
            get {
                return this.ImageBarcodePageTypeField;
            }
            set {
                this.ImageBarcodePageTypeField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int SelectedPage {
            get {
                return this.SelectedPageField;
            }
            set {
                this.SelectedPageField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public CyraNia.Imaging.Contracts.ICRectangle SelectionRectangle {
            get {
                return this.SelectionRectangleField;
            }
            set {
                this.SelectionRectangleField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int ZoneID {
            get {
                return this.ZoneIDField;
            }
            set {
                this.ZoneIDField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string BarcodeResult {
            get {
                return this.BarcodeResultField;
            }
            set {
                this.BarcodeResultField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool StopOnFirstResult {
            get {
                return this.StopOnFirstResultField;
            }
            set {
                this.StopOnFirstResultField = value;
            }
        }
        
        /// <summary>
        /// Nothing ties ProcessedItem to ProcessedTotal: an item count above the total, or a total
        /// of 0, is stored as given.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int ProcessedItem {
            get {
                return this.ProcessedItemField;
            }
            set {
                this.ProcessedItemField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int ProcessedTotal {
            get {
                return this.ProcessedTotalField;
            }
            set {
                this.ProcessedTotalField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
