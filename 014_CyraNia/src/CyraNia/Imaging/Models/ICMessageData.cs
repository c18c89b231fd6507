/*
 * Carries one imaging request or response as a single serializable data contract, with one
 * property bag covering loading, page management, OCR, barcodes, text search, thumbnails, tiles,
 * chunked transfer, printing and error reporting. Nested enums choose which operation, event or
 * result kind applies, and the remaining members hold the values for that case. Enum-typed
 * properties keep their values in private backing fields. Several flags start as true when an
 * instance is built with new.
 */
using CyraNia.Imaging.Annotations;
using CyraNia.Imaging.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CyraNia.Imaging.Models
{
    /// <summary>
    /// The wire name and namespace are set here instead of coming from the class name, so renaming
    /// the class leaves the contract unchanged. Changing Name or Namespace changes what the other
    /// side must match.
    /// </summary>
    [DataContract(Name = "MessageData", Namespace = "urn:ic.cyrania.net")]
    public class ICMessageData
    {
        /// <summary>
        /// None is 0, so an ImageEvent that is never set reads as None.
        /// </summary>
        public enum ImageEventType
        {
            None = 0,
            ImageLoaded = 1,
            PageLoaded = 2,
            PageChanged = 3,
            ImageChanged = 4,
            PageDisplayed = 5,
            PageNavigated = 6,
            PageToPrint = 7,
            CancelPrint = 8,
            ThumbnailsLoading = 9,
            ThumbnailsRefreshing = 10,
        }
        /// <summary>
        /// None is -1 here, not 0. An unset value therefore reads as LoadImage unless None is
        /// assigned explicitly.
        /// </summary>
        public enum ImageInitializeType
        {
            None = -1,
            LoadImage = 0,
            LoadRemote = 1,
            CreateImage = 2,
            CreateBarcode = 3,
            ReloadImage = 4,
        }
        public enum ImageLoadType
        {
            None = 0,
            LocalImage = 1,
            RemoteImage = 2,
            UrlImage = 3,
            FTPImage = 4,
            DatabaseImage = 5,
            ChunkedImage = 6,
        }
        /// <summary>
        /// As with ImageInitializeType, None is -1, so 0 belongs to ServerFolderFiles.
        /// </summary>
        public enum InformationType
        {
            None = -1,
            ServerFolderFiles = 0,
            ErrorInformation = 1,
            OCRResultInformation = 2,
            BarcodeResultInformation = 3,
            ThumbnailsResultInformation = 4,
            BarCoderResultInformation = 5,
            TextSearchResultInformation = 6,
        }
        public enum ManagementType
        {
            None = -1,
            AppendPage = 0,
            InsertPage = 1,
            DeletePage = 2,
            MovePage = 3,
        }

        /// <summary>
        /// These fields start at 0. That makes ImageManagementType read as AppendPage,
        /// ImageInitialization as LoadImage and ResponseInformationType as ServerFolderFiles until
        /// they are assigned. LoadType and ImageEvent start at None.
        /// </summary>
        private ManagementType managementType;
        private ImageInitializeType imageInitialization;
        private InformationType responseInformationType;
        private ImageLoadType loadType;
        private ImageEventType imageEvent;

        [DataMember]
        public string AppStartupUri { get; set; }
        [DataMember]
        public string PDFPassword { get; set; }
        [DataMember]
        public string DBConnectionString { get; set; }

        [DataMember]
        public ICImage ICImageObject { get; set; }
        [DataMember]
        public ICImageFileProperties ImageFileProperties { get; set; }
        [DataMember]
        public ICImage.ICImagePage ImagePage { get; set; }

        [DataMember]
        public List<ICJsonAnnotationObject> ImagePageAnnotationObjects { get; set; }
        [DataMember]
        public int SelectedPage { get; set; }
        [DataMember]
        public List<int> PageRange { get; set; }
        [DataMember]
        public double RequestedZoom { get; set; }
        [DataMember]
        public ImageLoadType LoadType
        {
            get => loadType;
            set => loadType = value;
        }
        [DataMember]
        public string LoadImageValue { get; set; }
        [DataMember]
        public ImageEventType ImageEvent
        {
            get => imageEvent;
            set => imageEvent = value;
        }
        [DataMember]
        public int PageCount { get; set; }
        [DataMember]
        public bool AutoOrientateView { get; set; } = true;
        [DataMember]
        public ImageInitializeType ImageInitialization
        {
            get => imageInitialization;
            set => imageInitialization = value;
        }
        [DataMember]
        public ICSecurityValues SecurityValues { get; set; }
        [DataMember]
        public ICRectangle SelectionRectangle { get; set; }
        [DataMember]
        public ICRectangle ScreenValues { get; set; }
        [DataMember]
        public ICRequestValues RequestValues { get; set; }
        [DataMember]
        public ICNewImageManagement NewImageValues { get; set; }
        [DataMember]
        public ICOutputValues OutputValues { get; set; }
        [DataMember]
        public ICImagePrintValues ImagePrintValues { get; set; }

        [DataMember]
        public ManagementType ImageManagementType
        {
            get => managementType;
            set => managementType = value;
        }
        [DataMember]
        public ICImageManagement ImageManagement { get; set; }
        [DataMember]
        public ICImageOCRValues ImageOCRValues { get; set; }
        [DataMember]
        public ICImageBarDecoderValues ImageBarDecoderValues { get; set; }
        [DataMember]
        public ICImageBarCoderValues ImageBarCoderValues { get; set; }
        [DataMember]
        public ICImageTextSearchValues ImageTextSearchValues { get; set; }
        [DataMember]
        public ICColorManager ImageColorManagerValues { get; set; }
        [DataMember]
        public ICImageThumbnailsValues ImageThumbnailsValues { get; set; }
        [DataMember]
        public List<ICImageThumbnailsValues> LoadedThumbnails { get; set; }
        [DataMember]
        public int ClientStayAlivePing { get; set; }

        [DataMember]
        public List<ICTileData> PageTileItems { get; set; }
        [DataMember]
        public ICChunkItem ChunkItem { get; set; }

        [DataMember]
        public string RequestID { get; set; }
        /// <summary>
        /// Defaults to true on construction. As with the other initialized flags, a payload without
        /// this member yields false when deserialized.
        /// </summary>
        [DataMember]
        public bool EnableChangesStorage { get; set; } = true;
        [DataMember]
        public int MaxChangesStorage { get; set; }

        /// <summary>
        /// IsComp and Status both start as true for instances built with new.
        /// </summary>
        [DataMember]
        public bool IsComp { get; set; } = true;
        [DataMember]
        public bool Status { get; set; } = true;
        /// <summary>
        /// Error is a plain string, separate from Status. Setting one does not change the other.
        /// </summary>
        [DataMember]
        public string Error { get; set; }

        [DataMember]
        public string FolderFilesPath { get; set; }
        [DataMember]
        public string RemoteFilePath { get; set; }
        [DataMember]
        public List<ICFolderFile> FolderFiles { get; set; }
        [DataMember]
        public InformationType ResponseInformationType
        {
            get => responseInformationType;
            set => responseInformationType = value;
        }
    }
}
