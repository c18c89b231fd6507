/*
 * Defines a serializable message class whose nested enums and many optional members let one object
 * carry whichever image, page, request and result values a given exchange needs. Every property is
 * marked as a data member, so all of them are serialized under the contract name MessageData. A
 * few members get starting values through initializers; the rest start at null, zero, false or the
 * enum's zero member.
 */
using CyraNia.Imaging.Annotations;
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace CyraNia.Imaging.Models
{
    /// <summary>
    /// Name and Namespace fix the contract identity apart from the class name, so renaming the
    /// class keeps the wire name, while changing either string breaks matching with peers that
    /// expect the old one.
    /// </summary>
    [DataContract(Name = "MessageData", Namespace = "urn:ic.cyrania.net")]
    public class ICMessageData
   {
        #region Enums
        /// <summary>
        /// None is -1 here, so this enum's default value 0 is AppendPage, not None.
        /// </summary>
        public enum ManagementType
        {
            None = -1,
            AppendPage = 0,
            InsertPage = 1,
            DeletePage = 2,
            MovePage = 3
        }

        /// <summary>
        /// None is again -1, and ImageInitialization has no initializer, so a new message reads
        /// LoadImage (0) until it is set.
        /// </summary>
        public enum ImageInitializeType
        {
            None = -1,
            LoadImage = 0,
            LoadRemote = 1,
            CreateImage = 2,
            CreateBarcode = 3,
            ReloadImage = 4
        }

        /// <summary>
        /// With None at -1, an uninitialized value would read ServerFolderFiles (0).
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
            TextSearchResultInformation = 6
        }

        /// <summary>
        /// Here None is 0, so an unset LoadType already reads None without an initializer.
        /// </summary>
        public enum ImageLoadType
        {
            None = 0,
            LocalImage = 1,
            RemoteImage = 2,
            UrlImage = 3,
            FTPImage = 4,
            DatabaseImage = 5,
            ChunkedImage = 6
        }

        /// <summary>
        /// None is 0, so ImageEvent starts as None on a new message.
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
            ThumbnailsRefreshing = 10
        }
        #endregion

        #region Properties
        /// <summary>
        /// Data members carry no explicit Name, so each is serialized under its property name;
        /// renaming a property changes the serialized form.
        /// </summary>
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
      public ImageLoadType LoadType { get; set; }

      [DataMember]
      public string LoadImageValue { get; set; }

      [DataMember]
      public ImageEventType ImageEvent { get; set; }

      [DataMember]
      public int PageCount { get; set; }

      /// <summary>
      /// Starts true on construction, unlike the plain bool members, which would start false.
      /// </summary>
      [DataMember]
      public bool AutoOrientateView { get; set; } = true;

      [DataMember]
      public ImageInitializeType ImageInitialization { get; set; }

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

      /// <summary>
      /// Set to None explicitly, because the enum's default value 0 would read AppendPage.
      /// </summary>
      [DataMember]
      public ManagementType ImageManagementType { get; set; } = ManagementType.None;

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
        /// Starts true on construction, while MaxChangesStorage beside it starts at 0.
        /// </summary>
        [DataMember]
        public bool EnableChangesStorage { get; set; } = true;

        [DataMember]
        public int MaxChangesStorage { get; set; }

        [DataMember]
        public bool IsComp { get; set; } = true;

        /// <summary>
        /// Status starts true and Error starts null on construction.
        /// </summary>
        [DataMember]
        public bool Status { get; set; } = true;

        [DataMember]
        public string Error {  get; set; }   
        #endregion

        /// <summary>
        /// These members sit after the region ends but are still data members, so they are
        /// serialized like every other property.
        /// </summary>
        [DataMember]
        public string FolderFilesPath { get; set; }

        [DataMember]
        public string RemoteFilePath { get; set; }

        [DataMember]
        public List<ICFolderFile> FolderFiles { get; set; }

        /// <summary>
        /// Set to None explicitly, because the enum's default value 0 would read ServerFolderFiles.
        /// </summary>
        [DataMember]
        public InformationType ResponseInformationType { get; set; } = InformationType.None;
    }
}
