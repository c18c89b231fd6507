using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Imaging;
using CyraNia.Shared.Common;
using CyraNia.Imaging;
using CyraNia.Shared.ImgEdit;
using System.Runtime.Serialization;

namespace CyraNia.Imaging {
  /// <summary>
  /// Defines an ICImageManager object.
  /// The ICImageManager object is the component that handles
  /// the interface between the document object viewer, the application,
  /// and the ICImage object.
  /// You can load, save, annotate, and manipulate
  /// an image at a page level.
  /// </summary>
  [DataContract(Namespace = "urn:icm.cyrania.net", Name = "ICImageManager")]
  public partial class ICImageManager : IDisposable {

    #region Class Private Fields
    private static readonly object m_Locker = new object();
    private string m_InstanceID = string.Empty;
    private string m_ImageFilePath = string.Empty;
    private string m_ImageFileDirectory = string.Empty;
    private string m_ImageFileName = string.Empty;
    private string m_ImageAnnotationsFileName = string.Empty;
    private string m_ImageOldAnnotationsFileName = string.Empty;
    private string m_ImageFileExtension = string.Empty;
    private ICImageFormat m_ImageFileFormat = ICImageFormat.UNKNOWN;
    private string m_ImageAnnotationsDefinition;
    private long m_ImageFileSize;
    private bool m_AutoSaveModifications = false;
    /// <summary>
    /// DEFAULT is the starting save format. Format, compression and flags are read together when
    /// saving.
    /// </summary>
    private ICImageOutputFormat m_SaveImageFormat = ICImageOutputFormat.DEFAULT;
    private ICPritaRiaression m_SavePritaRiaression;
    private ICImageSavePageOptions m_SaveImagePageOptions = ICImageSavePageOptions.All;
    /// <summary>
    /// Starts as an empty, non-null list. The property setter accepts null, so readers of
    /// SaveImagePageRange cannot rely on it being non-null.
    /// </summary>
    private List<Int32> m_SaveImagePageRange = new List<int>();
    /// <summary>
    /// 100 is the top of the documented 0 to 100 quality range. The setter does not clamp, so
    /// callers must keep values within that range.
    /// </summary>
    private long m_SaveImageJPGQuality = 100;
    private ICJPEGImageFlags m_SaveJPGFlags;
    private ICPNGImageFlags m_SavePNGFlags = ICPNGImageFlags.DEFAULT;
    /// <summary>
    /// The default prefix is "ICM-", which is within the 10-character limit enforced by
    /// SaveFileNamePrefix.
    /// </summary>
    private string m_SaveFileNamePrefix = "ICM-";
    private string m_SaveImageFilePath = string.Empty;
    /// <summary>
    /// Reloading after a save defaults to on, as the SaveReloadOnFinish documentation describes.
    /// </summary>
    private bool m_SaveReloadOnFinish = true;
    private bool m_SavePDFAsSearchable = false;
    private bool m_SavePDFAsPDFA = false;
    private ICImageOutputType m_ImageOutputType;
    private ICImageDPISize m_PDFViewDPISize = ICImageDPISize.DPI_100;
    private string m_PDFPassword = string.Empty;
    private ICImageLoadPageOptions m_ImageLoadOptions;

    private ICImageIO m_ICImageIO;

    private bool _SaveCompressedFile = false;

    private ICImage m_ICImage;

    private bool _DisableThumbnails;

    private string m_ImageManagerIdentifier;

    private bool m_EnableChangesStorage = true;

    /// <summary>
    /// Five stored changes by default. MaxChangesStorage ignores values of zero or less, so this
    /// never drops below 1 through the property.
    /// </summary>
    private int m_MaxChangesStorage = 5;
    #endregion

    /// <summary>
    /// Creates a new image manager with a new instance identifier.
    /// </summary>
    public ICImageManager() {
      // The identifier is set only here and has no setter. It is not a DataMember, and
      // DataContract deserialization does not run constructors or field initializers, so a
      // deserialized manager does not get a new identifier or the default values shown above.
      m_InstanceID = Guid.NewGuid().ToString();
    }

    #region Class Properties
    /// <summary>
    /// Defines an instance identifier generated
    /// as a GUID at image manager instantiation.
    /// The value is read-only.
    /// </summary>
    public string InstanceID {
      get { return m_InstanceID; }
    }

    /// <summary>
    /// Defines the full path to the loaded image file.
    /// </summary>
    [DataMember]
    public string ImageFilePath {
      get { return m_ImageFilePath; }
      set {
        m_ImageFilePath = value;
        m_FilePathSet = true;
        if (!string.IsNullOrEmpty(value)) {
          // Deriving the sidecar annotations name from the image path keeps the two in step. For
          // example, "C:\docs\scan.tif" gives "C:\docs\scan.tif." followed by
          // ICPageAnnotation.DefaultEmbeddedExtension. A null or empty path leaves the previous
          // annotations name in place, so clearing the path does not clear the sidecar name.
          m_ImageAnnotationsFileName = value + "." + ICPageAnnotation.DefaultEmbeddedExtension;
        }
      }
    }

    /// <summary>
    /// Defines the full directory path to 
    /// the directory containing the saved image.
    /// </summary>
    [DataMember]
    public string ImageFileDirectory {
      get { return m_ImageFileDirectory; }
      set { m_ImageFileDirectory = value; }
    }

    /// <summary>
    /// Defines the image name only from the loaded file name.
    /// </summary>
    [DataMember]
    public string ImageFileName {
      get { return m_ImageFileName; }
      private set { m_ImageFileName = value; }
    }

    /// <summary>
    /// Defines the image file extension only from the loaded file name.
    /// </summary>
    [DataMember]
    public string ImageFileExtension {
      get { return m_ImageFileExtension; }
      private set { m_ImageFileExtension = value; }
    }

    /// <summary>
    /// Defines the file size of the loaded file (if applicable).
    /// </summary>
    [DataMember]
    public long ImageFileSize {
      get { return m_ImageFileSize; }
      private set { m_ImageFileSize = value; }
    }

    /// <summary>
    /// Defines the (loaded) image file object
    /// </summary>
    [DataMember]
    public ICImage ICImage {
      get { return m_ICImage; }
      private set { m_ICImage = value; }
    }

    /// <summary>
    /// Defines the number of pages loaded into image manager tiles cache.
    /// </summary>
    public Int32 PageCount {
      get {
        // Returns 0 when no image is attached, so callers can use the count without a null check.
        if (m_ICImage != null) {
          return m_ICImage.ImagePages.Count;
        }
        return 0;
      }
    }

    /// <summary>
    /// Defines the actual file format of an image loaded from file.
    /// </summary>
    public ICImageFormat ImageFileFormat {
      get { return m_ImageFileFormat; }
    }

    /// <summary>
    /// Defines the loaded image annotations file name (for sidecar annotation files).
    /// </summary>
    public string ImageAnnotationsFileName {
      get { return m_ImageAnnotationsFileName; }
      set { m_ImageAnnotationsFileName = value; }
    }

    /// <summary>
    /// Defines the loaded image annotations serialized information.
    /// </summary>    
    public string ImageAnnotationsDefinition {
      get { return m_ImageAnnotationsDefinition; }
      set { m_ImageAnnotationsDefinition = value; }
    }

    /// <summary>
    /// Defines an ICImageDPISize object to use for 
    /// loading a PDF document.
    /// </summary>
    public ICImageDPISize PDFViewDPISize {
      get { return m_PDFViewDPISize; }
      set {
        // NONE is replaced with DPI_100, so this property never returns NONE and PDF loading
        // always has a concrete resolution.
        if (value == ICImageDPISize.NONE) {
          m_PDFViewDPISize = ICImageDPISize.DPI_100;
        }
        else {
          m_PDFViewDPISize = value;
        }
      }
    }

    /// <summary>
    /// Sets PDF password used for opening a password 
    /// protected PDF file. 
    /// Sets PDF password used for saving a PDF file. The document 
    /// will then be protected with this password.
    /// </summary>
    public string PDFPassword {
      get { return m_PDFPassword; }
      set { m_PDFPassword = value; }
    }

    /// <summary>
    /// Determines whether modifications are saved automatically.
    /// </summary>
    public bool AutoSaveModifications {
      get { return m_AutoSaveModifications; }
      set { m_AutoSaveModifications = value; }
    }
    #endregion

    #region Save Image Properties
    /// <summary>
    /// Determines the directory path to save the image to.
    /// </summary>
    public string SaveImageFilePath {
      get { return m_SaveImageFilePath; }
      set { m_SaveImageFilePath = value; }
    }

    /// <summary>
    /// Determines the save image format.
    /// </summary>
    public ICImageOutputFormat SaveImageFormat {
      get { return m_SaveImageFormat; }
      set { m_SaveImageFormat = value; }
    }

    /// <summary>
    /// Determines the save image compression type.
    /// </summary>
    public ICPritaRiaression SavePritaRiaression {
      get { return m_SavePritaRiaression; }
      set { m_SavePritaRiaression = value; }
    }

    /// <summary>
    /// Determines the save image pages options.
    /// </summary>
    public ICImageSavePageOptions SaveImagePageOptions {
      get { return m_SaveImagePageOptions; }
      set { m_SaveImagePageOptions = value; }
    }

    /// <summary>
    /// Determines the save image page range.
    /// </summary>
    public List<Int32> SaveImagePageRange {
      get { return m_SaveImagePageRange; }
      set { m_SaveImagePageRange = value; }
    }

    /// <summary>
    /// Determines the save jpeg image quality, 
    /// between 0 and 100, with 100 being the best quality.
    /// </summary>
    public long SaveImageJPGQuality {
      get { return m_SaveImageJPGQuality; }
      set { m_SaveImageJPGQuality = value; }
    }

    /// <summary>
    /// Determines the save JPG image flags.
    /// </summary>
    public ICJPEGImageFlags SaveJPGFlags {
      get { return m_SaveJPGFlags; }
      set { m_SaveJPGFlags = value; }
    }

    /// <summary>
    /// Determines the save PNG image flags.
    /// </summary>
    public ICPNGImageFlags SavePNGFlags {
      get { return m_SavePNGFlags; }
      set { m_SavePNGFlags = value; }
    }

    /// <summary>
    /// Determines the save image file name prefixd, 
    /// if not from the original. Example for batch image saving
    /// with a file prefix, setting 'Scan-' will generate a file
    /// name in the Scan-xxxx format, where xxxx is the image index.
    /// The full name will be constructed like:
    /// <b>Scan-0001.pdf, Scan-0002.pdf, etc.</b>
    /// </summary>
    public string SaveFileNamePrefix {
      get { return m_SaveFileNamePrefix; }
      set {
        // The length limit of 10 applies to the trimmed value, and the trimmed value is what gets
        // stored. For example, "  Scan-  " is stored as "Scan-". A whitespace-only value passes
        // this check and is stored as an empty string.
        if (!string.IsNullOrEmpty(value) && value.Trim().Length <= 10) {
          m_SaveFileNamePrefix = value.Trim();
        }
        else {
          // Null or empty is stored exactly as given, so the prefix can be null after this setter
          // runs.
          if (string.IsNullOrEmpty(value)) {
            m_SaveFileNamePrefix = value;
          }
          else {
            // This is reached only for a non-empty value that is longer than 10 characters after
            // trimming. The stored prefix is left unchanged.
            throw new Exception("Prefix cannot be larger than 10 characters");
          }
        }
      }
    }

    /// <summary>
    /// Determines whether the saved image
    /// will be compressed into a zip file.
    /// </summary>
    public bool SaveCompressedFile {
      get { return _SaveCompressedFile; }
      set { _SaveCompressedFile = value; }
    }

    /// <summary>
    /// Determines whether the pdfs saved 
    /// as ICImageOutputFormat.PDF will be
    /// saved as searchable.
    /// </summary>
    public bool SavePDFAsSearchable {
      get { return m_SavePDFAsSearchable; }
      set { m_SavePDFAsSearchable = value; }
    }

    /// <summary>
    /// Determines whether the pdfs saved 
    /// as ICImageOutputFormat.PDF will be
    /// saved as PDFA ISO-19005 compatible.
    /// Default is false.
    /// </summary>
    public bool SavePDFAsPDFA {
      get { return m_SavePDFAsPDFA; }
      set { m_SavePDFAsPDFA = value; }
    }

    /// <summary>
    /// Determines whether the image is reloaded 
    /// from file after a save operation is performed.
    /// Reloading the images free up memory resources and
    /// caches the image pages for better performance.
    /// Default is true.
    /// </summary>
    public bool SaveReloadOnFinish {
      get { return m_SaveReloadOnFinish; }
      set { m_SaveReloadOnFinish = value; }
    }

    /// <summary>
    /// Defines whether the next save operation is returning a
    /// results file (temp) or saving to the file path specified 
    /// in the <see cref="SaveImageFilePath"/> property. 
    /// This is useful with Silverlight whereby the files
    /// cannot be saved to a user specified directory path
    /// but only to Isolated Storage.
    /// </summary>
    public ICImageOutputType ImageOutputType {
      get { return m_ImageOutputType; }
      set { m_ImageOutputType = value; }
    }

    /// <summary>
    /// Object ICIMageLoadPageOptions
    /// </summary>
    public ICImageLoadPageOptions ImageLoadOptions { get { return m_ImageLoadOptions; } set { m_ImageLoadOptions = value; } }

    /// <summary>
    /// Defines the ICImageIO object handling loading and saving
    /// for this inastnce, if there is any
    /// </summary>
    internal ICImageIO ICImageIO { get { return m_ICImageIO; } set { m_ICImageIO = value; } }

    /// <summary>
    /// Defines a unique identifier for the Image Manager
    /// so that we can associate image manager objects between
    /// DocumentObject and the webservice replies
    /// </summary>
    public string ImageManagerIdentifier { get { return m_ImageManagerIdentifier; } set { m_ImageManagerIdentifier = value; } }

    /// <summary>
    /// Convenience property to determine whether the 
    /// image is loaded into the ICImageCache and can be viewed
    /// </summary>
    public bool IsImageLoaded {
      get {
        // Counts as loaded only when an image exists and has at least one page. An image with zero
        // pages reports false.
        if ((m_ICImage != null) && (m_ICImage.ImagePagesCount > 0)) {
          return true;
        }
        else {
          return false;
        }

      }
    }

    /// <summary>
    /// Disables loading thumbnails for each page - thumbnails are
    /// required to view the document pages sequentially
    /// as the choice is dependent on your implementation
    /// </summary>
    public bool DisableThumbnails { get { return _DisableThumbnails; } set { _DisableThumbnails = value; } }
    /// <summary>
    /// Defines whether the ICImageManager will store image changes in 
    /// an internal temporary cache for up to a given number of previous 
    /// manipulations (if set to True). By default, the previous 5 changes
    /// are remembered.
    /// Set this to False to disable storing temporary previews in order to 
    /// minimize memory usage per instance of the ICImageManager (although you
    /// will no longer have a way to undo/restore to a previous manipulated 
    /// state of the image).
    /// </summary>
    public bool EnableChangesStorage { get { return m_EnableChangesStorage; } set { m_EnableChangesStorage = value; } }
    /// <summary>
    /// Defines the max number of document previews to store
    /// internally in ICImageManager for allowing the user to 
    /// travel back in document manipulations.
    /// </summary>
    public int MaxChangesStorage { get { return m_MaxChangesStorage; } set { if (value > 0) m_MaxChangesStorage = value; } }
    #endregion
    #region Class Methods

    /// <summary>
    /// Disposes this instance (if possible) - including 
    /// all allocated internal resources, caches, and such that are associated with this instance.
    /// </summary>
    public void Dispose() {
      // The image is set to null after disposal, so a second Dispose call skips it and only
      // repeats the collections.
      if (m_ICImage != null) {
        m_ICImage.Dispose();
        m_ICImage = null;
      }
      // The first collection finds unreachable objects and queues their finalizers. The wait lets
      // those finalizers run, and the second collection reclaims what they released. Reordering
      // these calls makes the memory freed here smaller.
      GC.Collect();
      GC.WaitForPendingFinalizers();
      GC.Collect();
    }

    #endregion

  }

  #region Class ICImageMetadata
  /// <summary>
  /// Defines an ICImageMetadata object which
  /// handles the image metadata for the image.
  /// This object is somewhat limited to renderable
  /// metadata within .NET (and Silverlight) 
  /// such as the Imaging.BitmapMetadata object.
  /// </summary>
  [DataContract]
  public class ICImageMetadata : IDisposable {

    public ICImageMetadata() {
      // Set to UTF-8 here, then released in Dispose. The encoding is not serialized because it is
      // not a DataMember.
      m_Encoding = Encoding.UTF8;
      m_Artist = string.Empty;
      m_EquipmentMaker = string.Empty;
      m_EquipmentModel = string.Empty;
      m_SoftwareUsed = string.Empty;
      m_ImageTitle = string.Empty;
      m_UserComment = string.Empty;
      m_ImageDescription = string.Empty;
      m_ImageCopyright = string.Empty;
      // All three dates start at DateTime.MinValue converted to UTC, which stands for "no date
      // recorded". Code reading these dates should compare against that value rather than against
      // null.
      m_DateTimeLastModified = DateTime.MinValue.ToUniversalTime();
      m_DateTimeOriginal = DateTime.MinValue.ToUniversalTime();
      m_DateTimeDigitized = DateTime.MinValue.ToUniversalTime();
      m_DocumentName = string.Empty;
      m_PageName = string.Empty;
    }

    private Encoding m_Encoding;

    /// <summary>
    /// Defines the artist string in the metadata
    /// </summary>
    [DataMember]
    public string Artist { get { return m_Artist; } set { m_Artist = value; } }
    private string m_Artist;

    /// <summary>
    /// Defines the equipment maker string in the metadata
    /// </summary>
    [DataMember]
    public string EquipmentMaker { get { return m_EquipmentMaker; } set { m_EquipmentMaker = value; } }
    private string m_EquipmentMaker;

    /// <summary>
    /// Defines the equipment model string in the metadata
    /// </summary>
    [DataMember]
    public string EquipmentModel { get { return m_EquipmentModel; } set { m_EquipmentModel = value; } }
    private string m_EquipmentModel;

    /// <summary>
    /// Defines the software used string in the metadata
    /// </summary>
    [DataMember]
    public string SoftwareUsed { get { return m_SoftwareUsed; } set { m_SoftwareUsed = value; } }
    private string m_SoftwareUsed;

    /// <summary>
    /// Defines the last modified date in the metadata
    /// </summary>
    [DataMember]
    public DateTime DateTimeLastModified { get { return m_DateTimeLastModified; } set { m_DateTimeLastModified = value; } }
    private DateTime m_DateTimeLastModified;

    /// <summary>
    /// Defines the original date in the metadata
    /// </summary>
    [DataMember]
    public DateTime DateTimeOriginal { get { return m_DateTimeOriginal; } set { m_DateTimeOriginal = value; } }
    private DateTime m_DateTimeOriginal;

    /// <summary>
    /// Defines the digitized date in the metadata
    /// </summary>
    [DataMember]
    public DateTime DateTimeDigitized { get { return m_DateTimeDigitized; } set { m_DateTimeDigitized = value; } }
    private DateTime m_DateTimeDigitized;

    /// <summary>
    /// Defines the image title string in the metadata
    /// </summary>
    [DataMember]
    public string ImageTitle { get { return m_ImageTitle; } set { m_ImageTitle = value; } }
    private string m_ImageTitle;

    /// <summary>
    /// Defines the user comment string in the metadata
    /// </summary>
    [DataMember]
    public string UserComment { get { return m_UserComment; } set { m_UserComment = value; } }
    private string m_UserComment;

    /// <summary>
    /// Defines the image description string in the metadata
    /// </summary>
    [DataMember]
    public string ImageDescription { get { return m_ImageDescription; } set { m_ImageDescription = value; } }
    private string m_ImageDescription;

    /// <summary>
    /// Defines the image copyright string in the metadata
    /// </summary>
    [DataMember]
    public string ImageCopyright { get { return m_ImageCopyright; } set { m_ImageCopyright = value; } }
    private string m_ImageCopyright;

    /// <summary>
    /// Defines the document name string in the metadata
    /// </summary>
    [DataMember]
    public string DocumentName { get { return m_DocumentName; } set { m_DocumentName = value; } }
    private string m_DocumentName;

    /// <summary>
    /// Defines the page title string in the metadata
    /// </summary>
    [DataMember]
    public string PageName { get { return m_PageName; } set { m_PageName = value; } }
    private string m_PageName;
    /// <summary>
    /// Whether the page carries metadata of its own to save (the imaging service sets it for the
    /// metadata a client sends with a save).
    /// </summary>
    [DataMember]
    public bool HasMetadata { get; set; }

    /// <summary>
    /// Cleans up this object and its resources
    /// </summary>
    public void Dispose() {
      // Dispose only drops the encoding reference. The string and date members stay readable after
      // disposal.
      if (m_Encoding != null) {
        m_Encoding = null;
      }
    }
  }
  #endregion

  #region Class ICImageOutputResult
  /// <summary>
  /// Defines an ICImageResult object.
  /// A result object is returned from operations executed 
  /// from this component that may respond synchroniously and 
  /// that has to respond asynchroniously.
  /// </summary>
  public partial class ICImageOutputResult : IDisposable {

    public void Dispose() {
    }
  }
  #endregion

  #region Class ICImagePageTile
  /// <summary>
  /// Defines an ICImagePageTile object.
  /// A single tile of an image page.
  /// </summary>
  [DataContract(Namespace = "urn:icm.cyrania.net", Name = "ICImagePageTile")]
  public class ICImagePageTile {
    public ICImagePageTile() {
      // Every new tile gets a fresh GUID. During deserialization the constructor does not run, so
      // the ID comes only from the serialized data.
      ID = Guid.NewGuid().ToString();
    }

    /// <summary>
    /// Defines the tile identification
    /// </summary>
    [DataMember]
    public string ID { get { return m_id; } set { m_id = value; } }
    private string m_id;

    /// <summary>
    /// Defines the X position in the image
    /// </summary>
    [DataMember]
    public int X { get { return m_x; } set { m_x = value; } }
    private int m_x;

    /// <summary>
    /// Defines the  Y position in the image
    /// </summary>
    [DataMember]
    public int Y { get { return m_y; } set { m_y = value; } }
    private int m_y;

    /// <summary>
    /// Defines the Width of the tile
    /// </summary>
    [DataMember]
    public int Width { get { return m_Width; } set { m_Width = value; } }
    private int m_Width;

    /// <summary>
    /// Defines the Height of the tile
    /// </summary>
    [DataMember]
    public int Height { get { return m_Height; } set { m_Height = value; } }
    private int m_Height;

    /// <summary>
    /// Defines the full image source path 
    /// (URL or physical path) to the tile image
    /// </summary>
    [DataMember]
    public string Source { get { return m_TileSource; } set { m_TileSource = value; } }
    private string m_TileSource;

    /// <summary>
    /// Defines whether the tile is loaded from
    /// the image path or not - important for 
    /// asynchronous loading of tiles
    /// </summary>
    [DataMember]
    public bool IsLoaded { get { return m_IsLoaded; } set { m_IsLoaded = value; } }
    private bool m_IsLoaded;

    /// <summary>
    /// Defines whether the tile load(ing) is already
    /// requested so that we don't have several calls to 
    /// the same tile - flag that the tile has been asked
    /// to load on a secondary thread.
    /// </summary>
    [DataMember]
    public bool LoadRequested { get { return m_LoadRequested; } set { m_LoadRequested = value; } }
    private bool m_LoadRequested;

    /// <summary>
    /// Defines additional tile image properties as extra data
    /// </summary>
    public object Tag { get; set; }
  }
  #endregion

  #region Class ICImagePageTileList
  /// <summary>
  /// Defines an ICImagePageTileList object.
  /// A collection of ICImagePageTile objects 
  /// </summary>
  [DataContract(Namespace = "urn:icm.cyrania.net", Name = "ICImagePageTileList")]
  public class ICImagePageTileList : IDisposable {
    /// <summary>
    /// The tile list is created by its field initializer, not by this constructor, so a
    /// deserialized instance gets its list only from the serialized data.
    /// </summary>
    public ICImagePageTileList() {
    }

    private List<ICImagePageTile> m_PageTileItems = new List<ICImagePageTile>();

    /// <summary>
    /// Defines the tile image zoom value for this collection
    /// if applicable
    /// </summary>
    [DataMember]
    public double TileZoomValue { get { return m_TileZoomValue; } set { m_TileZoomValue = value; } }
    /// <summary>
    /// TileZoomValue starts at 0, so an unset zoom reads as 0 rather than as a neutral scale.
    /// </summary>
    private double m_TileZoomValue;

    /// <summary>
    /// Defines the tile image background color for loaded tiles
    /// if applicable
    /// </summary>
    [DataMember]
    public string TileBackground { get { return m_TileBackground; } set { m_TileBackground = value; } }
    /// <summary>
    /// Starts empty rather than null, so a new list always has a background string that is not
    /// null.
    /// </summary>
    private string m_TileBackground = string.Empty;

    /// <summary>
    /// Defines the tile identification
    /// </summary>
    [DataMember]
    public string ID { get { return m_ID; } set { m_ID = value; } }
    private string m_ID;

    /// <summary>
    /// Defines the collection of tiles
    /// </summary>
    [DataMember]
    public List<ICImagePageTile> ICImagePageTiles { get { return m_PageTileItems; } set { m_PageTileItems = value; } }

    /// <summary>
    /// Clears any loaded tile by removing the source
    /// path to the image - important when loading tiles
    /// to clear the loaded bitmap stream for the image.
    /// </summary>
    public void ClearLoadedTiles() {
      // The tile list can be replaced with null through its setter, so this guard keeps clearing
      // from throwing in that case.
      if (ICImagePageTiles != null) {
        foreach (ICImagePageTile item in ICImagePageTiles) {
          if (item.IsLoaded) {
            // Only tiles marked as loaded lose their source. IsLoaded and LoadRequested are left
            // as they are, so a caller that reloads tiles has to reset those flags itself.
            item.Source = null;
          }
        }
      }
    }

    /// <summary>
    /// Adds an ICImagePageTile object to this instance
    /// </summary>
    /// <param name="TileItem"></param>
    public void Add(ICImagePageTile TileItem) {
      // No null or duplicate check is made, so the same tile can appear more than once and be
      // loaded more than once.
      this.m_PageTileItems.Add(TileItem);
    }

    /// <summary>
    /// Adds an ICImagePageTileList (and its contents) to this instance
    /// </summary>
    /// <param name="TileList"></param>
    public void AddRange(ICImagePageTileList TileList) {
      // This enumerates the given list through its non-generic enumerator. A null argument throws.
      // Passing this same instance adds to the list while it is being enumerated, which throws an
      // InvalidOperationException.
      foreach (ICImagePageTile item in TileList) {
        m_PageTileItems.Add(item);
      }
    }

    /// <summary>
    /// Clears the collection of its items
    /// </summary>
    public void Clear() {
      this.m_PageTileItems.Clear();
    }

    /// <summary>
    /// Enables the FOREACH level enumeration of 
    /// this collection from outside the object
    /// </summary>
    /// <returns></returns>
    public IEnumerator GetEnumerator() {
      // The enumerator is non-generic, so foreach yields objects that are cast to ICImagePageTile
      // at each step.
      return (IEnumerator)this.m_PageTileItems.GetEnumerator();
    }

    public void Dispose() {
      // Dispose(bool) has an empty body here. Subclasses that own resources override it. The
      // collections that follow run regardless.
      Dispose(true);
      // Waiting for finalizers before collecting lets objects released by finalizers be reclaimed
      // in the same pass.
      GC.WaitForPendingFinalizers();
      GC.Collect();
    }

    // Virtual dispose method
    protected virtual void Dispose(bool disposing) {
    }
  }
  #endregion
}
