/*
 * Defines the message object that carries an imaging request and its reply in one shape,
 * serialized as a data contract under the "urn:ic.cyrania.net" namespace. Each property marked as
 * a data member travels with the message: the image and page data, annotation and layer sets,
 * page-management instructions, the option objects for OCR, barcode, thumbnail and text-search
 * work, and the error and response fields. The nested enums give the codes these fields hold.
 * Several enums have extra names that share a value with an earlier member, so both names compare
 * equal.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

using CyraNia.Imaging.Annotations;
using CyraNia.Imaging.Layers;

namespace CyraNia.Imaging.Contracts
{
    [DataContract(Namespace = "urn:ic.cyrania.net", Name = "MessageData")]
    public class MessageData
    {
        private bool m_IsLongWork = false;
        private ICAnnotationObjects m_ImagePageAnnotationObjects;
        private List<ICAnnotationObjects> m_ImageAnnotationObjects;
        private ICLayerObjects m_ImagePageLayerObjects;
        private List<ICLayerObjects> m_ImageLayerObjects;

        /// <summary>
        /// Starts at None (-1) rather than the enum's zero value, because zero is AppendPage and
        /// would read as a real page operation.
        /// </summary>
        private ManagementType m_ImageManagementType = ManagementType.None;

        /// <summary>
        /// Starts at None (-1) because zero is ServerFolderFiles, which would mark a fresh message
        /// as a folder listing reply.
        /// </summary>
        private InformationType m_ResponseInformationType = InformationType.None;

        /// <summary>
        /// Starts at None (-1) because zero is LoadImage, so a new message would otherwise ask for
        /// an image load.
        /// </summary>
        private ImageInitializeType m_ImageInitializeType = ImageInitializeType.None;

        /// <summary>
        /// Gives a new message ready objects for the selection rectangle, output values and request
        /// values, so callers can set their fields without a null check. Every other reference
        /// member, such as the lists and the OCR or barcode option objects, stays null until it is
        /// assigned.
        /// </summary>
        public MessageData()
        {
            SelectionRectangle = new ICRectangle();
            OutputValues = new ICOutputValues();
            RequestValues = new ICRequestValues();
            // A new message is asynchronous unless the sender sets this to false.
            AsyncRequest = true;
        }

        //data to transfer
        [DataMember]
        public ICImage ImageObject { get; set; }

        [DataMember]
        public ICImageFileProperties ImageFileProperties { get; set; }

        [DataMember]
        public ICImage.ICImagePage ImagePage { get; set; }

        [DataMember]
        public List<ICImage.ICImageOutline> ImageOutline { get; set; }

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

        //Image image management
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


        //Image image properties
        [DataMember]
        public bool AsyncRequest { get; set; }

        [DataMember]
        public int PageCount { get; set; }

        [DataMember]
        public double Zoom { get; set; }

        [DataMember]
        public int SelectedPage { get; set; }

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

        [DataMember]
        public bool ErrorStatus { get; set; }

        /// <summary>
        /// Has no DataMember attribute, so the data contract serializer leaves it out and it never
        /// crosses the wire with the message.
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

        /// <summary>
        /// Has no initializer, so a new message holds All (0), not None, which is -1 in this enum.
        /// </summary>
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
        /// The first member is zero, so None is also the default value of ImageEvent. OpenImage and
        /// OpenLocal both equal ImageLoaded (1), so a check against either alias matches a loaded
        /// image.
        /// </summary>
        public enum ImageEventType
        {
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
            ThumbnailsRefreshing,
            // The names the Silverlight controls read the loaded image under.
            OpenImage = ImageLoaded,
            OpenLocal = ImageLoaded
        }

        /// <summary>
        /// Counting from None at -1 gives LoadImage 0, LoadRemote 1, CreateImage 2 and
        /// CreateBarcode 3. ImageSource, RemoteFilePath, NewImage and BarcoderDirectService reuse
        /// those four values in that order.
        /// </summary>
        public enum ImageInitializeType
        {
            None = -1,
            LoadImage,
            LoadRemote,
            CreateImage,
            CreateBarcode,
            // The names the Silverlight controls set these under.
            ImageSource = LoadImage,
            RemoteFilePath = LoadRemote,
            NewImage = CreateImage,
            BarcoderDirectService = CreateBarcode
        }

        /// <summary>
        /// Counting from None at -1 gives ServerFolderFiles 0 through TextSearchResultInformation
        /// 6. Error and Exception both equal ErrorInformation (1), SingleImage equals
        /// BarcodeResultInformation (3), RequestedInformation equals ThumbnailsResultInformation
        /// (4), and WorkingFinished equals BarCoderResultInformation (5).
        /// </summary>
        public enum InformationType
        {
            None = -1,
            ServerFolderFiles,
            ErrorInformation,
            OCRResultInformation,
            BarcodeResultInformation,
            ThumbnailsResultInformation,
            BarCoderResultInformation,
            TextSearchResultInformation,
            // The names the Silverlight controls read these under.
            Error = ErrorInformation,
            Exception = ErrorInformation,
            SingleImage = BarcodeResultInformation,
            RequestedInformation = ThumbnailsResultInformation,
            WorkingFinished = BarCoderResultInformation
        }

        /// <summary>
        /// Counting from None at -1 gives AppendPage 0, InsertPage 1, DeletePage 2, MovePage 3 and
        /// ReplacePage 4.
        /// </summary>
        public enum ManagementType
        {
            None = -1,
            AppendPage,
            InsertPage,
            DeletePage,
            MovePage,
            ReplacePage
        }

        /// <summary>
        /// All through SLImgBarCoder take 0 to 4, and Service and Unknown are pinned at 5 and 6
        /// just past them. GlobalClass equals All (0), ImageThumbnails equals SLImgThumbnails (3)
        /// and ImageBarcoder equals SLImgBarCoder (4). None is declared last but holds -1, so it is
        /// not the default of a ProductType field.
        /// </summary>
        public enum ProductType
        {
            All,
            SLImgEdit,
            SLImgBarDecoder,
            SLImgThumbnails,
            SLImgBarCoder,
            // The names the Silverlight controls read these under, and the senders they also accept.
            GlobalClass = All,
            ImageThumbnails = SLImgThumbnails,
            ImageBarcoder = SLImgBarCoder,
            None = -1,
            Service = 5,
            Unknown = 6
        }
    }
}
