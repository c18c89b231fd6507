/*
 * A serializable message that carries an imaging request and its response between caller and
 * service. Most properties are DataMember members and travel with the message. The constructor
 * fills in a few defaults. The nested enums name the event, initialization, management,
 * information and product kinds that the message reports or requests.
 */
using System.Collections.Generic;
using System.ServiceModel;
using CyraNia.Imaging.Annotations;
using CyraNia.Imaging.Layers;
using System.Runtime.Serialization;

namespace CyraNia.Imaging.Contracts
{
    /// <summary>
    /// Name and Namespace fix the XML element name and namespace, and each DataMember uses its
    /// property name on the wire. Renaming any of these changes the contract that both ends must
    /// share.
    /// </summary>
    [DataContract(Namespace = "urn:ic.cyrania.net", Name = "MessageData")]
    public class MessageData
    {
        private bool m_IsLongWork;
        private ICAnnotationObjects m_ImagePageAnnotationObjects;
        private List<ICAnnotationObjects> m_ImageAnnotationObjects;
        private ICLayerObjects m_ImagePageLayerObjects;
        private List<ICLayerObjects> m_ImageLayerObjects;
        /// <summary>
        /// For objects built with new, these three fields start at None (-1). The
        /// DataContractSerializer builds objects without running constructors or field
        /// initializers, so a member absent from incoming data reads as 0. That is AppendPage,
        /// LoadImage or ServerFolderFiles, not None.
        /// </summary>
        private ManagementType m_ImageManagementType = ManagementType.None;
        private InformationType m_ResponseInformationType = InformationType.None;
        private ImageInitializeType m_ImageInitializeType = ImageInitializeType.None;

        /// <summary>
        /// Gives the selection rectangle, output values and request values non-null instances and
        /// sets AsyncRequest to true. These defaults hold only for objects created in code, not for
        /// deserialized ones.
        /// </summary>
        public MessageData()
        {
            SelectionRectangle = new ICRectangle();

            OutputValues = new ICOutputValues();
            RequestValues = new ICRequestValues();

            AsyncRequest = true;
        }

        [DataMember]
        public ICImage ImageObject { get; set; }

        [DataMember]
        public ICImageFileProperties ImageFileProperties { get; set; }

        [DataMember]
        public ICImage.ICImagePage ImagePage { get; set; }

        [DataMember]
        public List<ICImage.ICImageOutline> ImageOutline { get; set; }

        /// <summary>
        /// The explicit-field properties behave like the auto-properties around them: no checks or
        /// side effects, and a null set is stored as given.
        /// </summary>
        [DataMember]
        public ICAnnotationObjects ImagePageAnnotationObjects
        {
            get { return m_ImagePageAnnotationObjects; }
            set { m_ImagePageAnnotationObjects = value; }
        }

        [DataMember]
        public List<ICAnnotationObjects> ImageAnnotationObjects
        {
            get { return m_ImageAnnotationObjects; }
            set { m_ImageAnnotationObjects = value; }
        }

        [DataMember]
        public ICLayerObjects ImagePageLayerObjects
        {
            get { return m_ImagePageLayerObjects; }
            set { m_ImagePageLayerObjects = value; }
        }

        [DataMember]
        public List<ICLayerObjects> ImageLayerObjects
        {
            get { return m_ImageLayerObjects; }
            set { m_ImageLayerObjects = value; }
        }

        [DataMember]
        public ImageInitializeType ImageInitialization
        {
            get { return m_ImageInitializeType; }
            set { m_ImageInitializeType = value; }
        }

        [DataMember]
        public byte[] LoadImage { get; set; }

        [DataMember]
        public ImageEventType ImageEvent { get; set; }

        [DataMember]
        public bool ReadOnly { get; set; }

        [DataMember]
        public bool AsyncRequest { get; set; }

        [DataMember]
        public int PageCount { get; set; }

        [DataMember]
        public double Zoom { get; set; }

        [DataMember]
        public int SelectedPage { get; set; }

        /// <summary>
        /// PageRange is not created in the constructor, so it stays null until it is set or
        /// deserialized.
        /// </summary>
        [DataMember]
        public List<int> PageRange { get; set; }

        [DataMember]
        public int PageLoadCache { get; set; }

        [DataMember]
        public bool Dispose { get; set; }

        [DataMember]
        public ICRectangle SelectionRectangle { get; set; }

        [DataMember]
        public ICRequestValues RequestValues { get; set; }

        [DataMember]
        public ICClipboardManagement ClipboardValues { get; set; }

        [DataMember]
        public ICNewImageManagement NewImageValues { get; set; }

        [DataMember]
        public ICOutputValues OutputValues { get; set; }

        [DataMember]
        public ManagementType ImageManagementType
        {
            get { return m_ImageManagementType; }
            set { m_ImageManagementType = value; }
        }

        [DataMember]
        public ICImageManagement ImageManagement { get; set; }

        [DataMember]
        public ICImageOCRValues ImageOCRValues { get; set; }

        [DataMember]
        public ICImageBarDecoderValues ImageBarDecoderValues { get; set; }

        [DataMember]
        public bool ReadBarcodesEnabled { get; set; }

        [DataMember]
        public ICImageThumbnailsValues ImageThumbnailsValues { get; set; }

        [DataMember]
        public bool LoadThumbnailsEnabled { get; set; }

        [DataMember]
        public ICImageBarCoderValues ImageBarCoderValues { get; set; }

        [DataMember]
        public ICImageTextSearchValues ImageTextSearchValues { get; set; }

        [DataMember]
        public string FolderFilesPath { get; set; }
    
        [DataMember]
        public string RemoteFilePath { get; set; }
    
        [DataMember]
        public List<ICFolderFile> FolderFiles { get; set; }

        /// <summary>
        /// ErrorStatus, ErrorMessage, ResponseInformationType and ResponseProductType are
        /// independent members, and nothing here keeps them consistent with one another.
        /// </summary>
        [DataMember]
        public bool ErrorStatus { get; set; }
 
        /// <summary>
        /// This property has no DataMember attribute, so it is not serialized and its value never
        /// reaches the other side.
        /// </summary>
        public string ErrorMethodName { get; set; }

        [DataMember]
        public string ErrorMessage { get; set; }

        [DataMember]
        public bool IsLongWork
        {
            get { return m_IsLongWork; }
            set { m_IsLongWork = value; }
        }

        [DataMember]
        public int AvaliableRuntimeInstances { get; set; }

        [DataMember]
        public ProductType ResponseProductType { get; set; }

        [DataMember]
        public InformationType ResponseInformationType
        {
            get { return m_ResponseInformationType; }
            set { m_ResponseInformationType = value; }
        }

        [DataMember]
        public ICSecurityValues SecurityValues { get; set; }

        /// <summary>
        /// These enums have no EnumMember attributes, so the serializer writes each member by name.
        /// Renaming a member changes the wire value, while reordering changes only the numbers
        /// behind the names.
        /// </summary>
        public enum ImageEventType
        {
            /// <summary>
            /// None is the first member here, so it takes 0 and is the default for a missing
            /// ImageEvent.
            /// </summary>
            None,
            ImageLoaded,
            PageLoaded,
            PageChanged,            
            ImageChanged,
            PageDisplayed,
            PageNavigated,
            PageToPrint,
            CancelPrint,
            ThumbnailsLoading,
            ThumbnailsRefreshing
        }

        public enum ImageInitializeType
        {
            /// <summary>
            /// Because None is explicitly -1, the members after it take 0 through 3. For example,
            /// LoadImage is 0 and CreateBarcode is 3.
            /// </summary>
            None = -1,
            LoadImage,
            LoadRemote,
            CreateImage,
            CreateBarcode
        }

        public enum InformationType
        {
            /// <summary>
            /// The same -1 start applies here, so ServerFolderFiles is 0 and
            /// TextSearchResultInformation is 6.
            /// </summary>
            None = -1,
            ServerFolderFiles,
            ErrorInformation,     
            OCRResultInformation,
            BarcodeResultInformation,
            ThumbnailsResultInformation,
            BarCoderResultInformation,
            TextSearchResultInformation
        }

        public enum ManagementType
        {
            /// <summary>
            /// AppendPage through ReplacePage take 0 through 4, so the backing field's None
            /// initializer is the only way a fresh object reports no management action.
            /// </summary>
            None = -1,
            AppendPage,
            InsertPage,
            DeletePage,
            MovePage,
            ReplacePage
        }

        public enum ProductType
        {
            /// <summary>
            /// ProductType has no None member, so its default value 0 is All.
            /// </summary>
            All,
            SLImgEdit,
            SLImgBarDecoder,
            SLImgThumbnails,
            SLImgBarCoder
        }
    }
}
