/*
 * Holds the property values of one WIA scanner item and checks each assignment before storing it.
 * Most setters test the value against a range in WiaProperties through Utilities.ValidateEnum, or
 * against fixed numeric bounds, and silently keep the old value when the test fails; PageSize
 * alone throws. Several properties depend on others, so callers must assign in order: optical
 * resolution before resolution, maximum size before extent, and the CurrentIntents list and
 * DataType before CurrentIntent. Some setters also push a value into another property, as Format
 * does into Compression and DocumentHandlingSelect does into Segmentation. The name-taking
 * IsReadOnly guard returns true, so it never blocks a write.
 */
using System;
using System.Collections.Generic;
using CyraNia.Environment;
using CyraNia.Utilities;

namespace CyraNia.Win32.ImgScan.WIA
{
    [System.Reflection.Obfuscation(Feature="renaming", ApplyToMembers=true)] 
    public class ImageSettings
    {
        private object m_ParentObject;
        /// <summary>
        /// Holds the explicitly chosen intent; while it is None the CurrentIntent getter derives a
        /// value from DataType instead of returning it.
        /// </summary>
        private CurrentIntent m_CurrentIntent;
        private PageSize m_PageSize;
        /// <summary>
        /// Read by the Segmentation setter, which forces NoFilter while this holds
        /// HandleLongDocument.
        /// </summary>
        private DocumentHandlingSelect m_DocumentHandlingSelect;
        private bool m_IsReadOnly;
        private string m_ItemName;
        private string m_FullItemName;
        private ushort m_ItemTime;
        private WiaItemFlag m_ItemFlags;
        private string m_PreferredFormat;
        private int m_ChannelsPerPixel;
        private int m_BitsPerChannel;
        private int m_PixelsPerLine;
        private int m_BytesPerLine;
        private int m_NumberOfLines;
        private int m_GammaCurves;
        private int m_ItemSize;
        private int m_ColorProfile;
        private int m_MinBufferSize;
        private int m_BufferSize;
        private int m_RegionType;
        private string m_IcmProfileName;
        private int m_AppColorMapping;
        private string m_StreamCompatibilityID;
        private string m_FilenameExtension;
        private SuppressPropertyPage m_SuppressPropertyPage;
        private string m_ItemCategory;
        private int m_UploadItemSize;
        private int m_ItemsStored;
        private ushort m_RawBitsPerChannel;
        /// <summary>
        /// Allowed intents: the CurrentIntent setter stores only values contained here, and while
        /// this is null every intent assignment is ignored.
        /// </summary>
        private List<CurrentIntent> m_CurrentIntents;
        private int m_Invert;
        private Mirror m_Mirror;
        private int m_WarmUpTime;
        /// <summary>
        /// The HorizontalExtent setter compares against this, so with its default of zero only
        /// extents of zero or less are accepted.
        /// </summary>
        private int m_MaxHorizontalSize;
        private int m_MaxVerticalSize;
        private int m_MinHorizontalSize;
        private int m_MinVerticalSize;
        private HorizontalRegistration m_SheetFeederRegistration;
        /// <summary>
        /// Gates HorizontalResolution: while this is zero, resolution assignments are dropped.
        /// </summary>
        private int m_HorizontalOpticalResolution;
        private int m_VerticalOpticalResolution;
        private int m_PageWidth;
        private int m_PageHeight;
        private Preview m_Preview;
        private ShowPreviewControl m_ShowPreviewControl;
        private int m_SupportsChildItemCreation;
        private PreviewType m_PreviewType;
        private TransferCapabilities m_TransferCapabilities;
        private AccessRights m_AccessRights;
        private DataType m_DataType;
        private int m_Depth;
        private ImageFormat m_Format;
        private Compression m_Compression;
        private MediaType m_MediaType;
        private Planar m_Planar;
        private int m_HorizontalResolution;
        private int m_VerticalResolution;
        private int m_HorizontalStartPosition;
        private int m_VerticalStartPosition;
        private int m_HorizontalExtent;
        private int m_VerticalExtent;
        private PhotometricInterpretation m_PhotometricInterpretation;
        private int m_Brightness;
        private int m_Contrast;
        private OrientationAndRotation m_Orientation;
        private OrientationAndRotation m_Rotation;
        private int m_Threshold;
        private int m_DeskewX;
        private int m_DeskewY;
        private SegmentationFilter m_Segmentation;
        private int m_Pages;
        private FilmScanMode m_FilmScanMode;
        private Lamp m_Lamp;
        private int m_AutoOff;
        private AutoDeskew m_AutoDeskew;
        private int m_HorizontalScaling;
        private int m_VerticalScaling;
        private string m_FilmNodeName;
        private bool m_IsUnlocked;

        /// <summary>
        /// Leaves every field at its type default: numbers at 0, strings and the intent list null,
        /// and enums at their zero value. With those defaults the resolution setters reject every
        /// value, the extent setters reject positive ones and CurrentIntent assignments are
        /// ignored, until the related properties are set.
        /// </summary>
        public ImageSettings()
        {
        }

        /// <summary>
        /// Lets callers in the same assembly create an instance with the flag kept in m_IsReadOnly;
        /// all other fields stay at their defaults.
        /// </summary>
        internal ImageSettings(bool isReadOnly)
        {
            this.m_IsReadOnly = isReadOnly;
        }

        #region Properties - Item properties
        /// <summary>
        /// ReadOnly(true) from System.ComponentModel only tells designers such as a PropertyGrid to
        /// show the property as read-only; code can still assign it, and since IsReadOnly returns
        /// true the value is stored as given with no further check. The item properties below
        /// follow the same pattern unless they add a range check.
        /// </summary>
        [System.ComponentModel.ReadOnly(true)]
        public string ItemName
        {
            get
            {
                return this.m_ItemName;
            }
            set
            {
                if (IsReadOnly("ItemName"))
                {
                    this.m_ItemName = value;
                }
            }
        }

        [System.ComponentModel.ReadOnly(true)]
        public string FullItemName
        {
            get
            {
                return this.m_FullItemName;
            }
            set
            {
                if (IsReadOnly("FullItemName"))
                {
                    this.m_FullItemName = value;
                }
            }
        }

        [System.ComponentModel.ReadOnly(true)]
        public ushort ItemTime
        {
            get
            {
                return this.m_ItemTime;
            }
            set
            {
                if (IsReadOnly("ItemTime"))
                {
                    this.m_ItemTime = value;
                }
            }
        }

        [System.ComponentModel.ReadOnly(true)]
        public WiaItemFlag ItemFlags
        {
            get
            {
                return this.m_ItemFlags;
            }
            set
            {
                if (IsReadOnly("ItemFlags"))
                {
                    this.m_ItemFlags = value;
                }
            }
        }

        [System.ComponentModel.ReadOnly(true)]
        public string PreferredFormat
        {
            get
            {
                return this.m_PreferredFormat;
            }
            set
            {
                if (IsReadOnly("PreferredFormat"))
                {
                    this.m_PreferredFormat = value;
                }
            }
        }

        [System.ComponentModel.ReadOnly(true)]
        public int ChannelsPerPixel
        {
            get
            {
                return this.m_ChannelsPerPixel;
            }
            set
            {
                if (IsReadOnly("ChannelsPerPixel"))
                {
                    this.m_ChannelsPerPixel = value;
                }
            }
        }

        [System.ComponentModel.ReadOnly(true)]
        public int BitsPerChannel
        {
            get
            {
                return this.m_BitsPerChannel;
            }
            set
            {
                if (IsReadOnly("BitsPerChannel"))
                {
                    this.m_BitsPerChannel = value;
                }
            }
        }

        [System.ComponentModel.ReadOnly(true)]
        public int PixelsPerLine
        {
            get
            {
                return this.m_PixelsPerLine;
            }
            set
            {
                if (IsReadOnly("PixelsPerLine"))
                {
                    this.m_PixelsPerLine = value;
                }
            }
        }

        [System.ComponentModel.ReadOnly(true)]
        public int BytesPerLine
        {
            get
            {
                return this.m_BytesPerLine;
            }
            set
            {
                if (IsReadOnly("BytesPerLine"))
                {
                    this.m_BytesPerLine = value;
                }
            }
        }

        [System.ComponentModel.ReadOnly(true)]
        public int NumberOfLines
        {
            get
            {
                return this.m_NumberOfLines;
            }
            set
            {
                if (IsReadOnly("NumberOfLines"))
                {
                    this.m_NumberOfLines = value;
                }
            }
        }

        [System.ComponentModel.ReadOnly(true)]
        public int GammaCurves
        {
            get
            {
                return this.m_GammaCurves;
            }
            set
            {
                if (IsReadOnly("GammaCurves"))
                {
                    this.m_GammaCurves = value;
                }
            }
        }

        [System.ComponentModel.ReadOnly(true)]
        public int ItemSize
        {
            get
            {
                return this.m_ItemSize;
            }
            set
            {
                if (IsReadOnly("ItemSize"))
                {
                    this.m_ItemSize = value;
                }
            }
        }

        [System.ComponentModel.ReadOnly(true)]
        public int ColorProfile
        {
            get
            {
                return this.m_ColorProfile;
            }
            set
            {
                if (IsReadOnly("ColorProfile"))
                {
                    this.m_ColorProfile = value;
                }
            }
        }

        [System.ComponentModel.ReadOnly(true)]
        public int MinBufferSize
        {
            get
            {
                return this.m_MinBufferSize;
            }
            set
            {
                if (IsReadOnly("MinBufferSize"))
                {
                    this.m_MinBufferSize = value;
                }
            }
        }

        [System.ComponentModel.ReadOnly(true)]
        public int BufferSize
        {
            get
            {
                return this.m_BufferSize;
            }
            set
            {
                if (IsReadOnly("BufferSize"))
                {
                    this.m_BufferSize = value;
                }
            }
        }

        [System.ComponentModel.ReadOnly(true)]
        public int RegionType
        {
            get
            {
                return this.m_RegionType;
            }
            set
            {
                if (IsReadOnly("RegionType"))
                {
                    this.m_RegionType = value;
                }
            }
        }

        [System.ComponentModel.ReadOnly(true)]
        public string IcmProfileName {
            get {
                return this.m_IcmProfileName;
            }
            set {
                if (IsReadOnly("IcmProfileName")) {
                    this.m_IcmProfileName = value;
                }
            }
        }

        [System.ComponentModel.ReadOnly(true)]
        public int AppColorMapping
        {
            get
            {
                return this.m_AppColorMapping;
            }
            set
            {
                if (IsReadOnly("AppColorMapping"))
                {
                    this.m_AppColorMapping = value;
                }
            }
        }

        [System.ComponentModel.ReadOnly(true)]
        public string StreamCompatibilityID
        {
            get
            {
                return this.m_StreamCompatibilityID;
            }
            set
            {
                if (IsReadOnly("StreamCompatibilityID"))
                {
                    this.m_StreamCompatibilityID = value;
                }
            }
        }

        [System.ComponentModel.ReadOnly(true)]
        public string FilenameExtension
        {
            get
            {
                return this.m_FilenameExtension;
            }
            set
            {
                if (IsReadOnly("FilenameExtension"))
                {
                    this.m_FilenameExtension = value;
                }
            }
        }

        [System.ComponentModel.ReadOnly(true)]
        public SuppressPropertyPage SuppressPropertyPage
        {
            get
            {
                return this.m_SuppressPropertyPage;
            }
            set
            {
                if (IsReadOnly("SuppressPropertyPage"))
                {
                    // Stored only when ValidateEnum accepts the value for
                    // SuppressPropertyPageRange; a rejected value leaves the previous one in place
                    // without any error.
                    if (Utilities.ValidateEnum(value, WiaProperties.SuppressPropertyPageRange))
                    {
                        this.m_SuppressPropertyPage = value;
                    }
                }
            }
        }

        [System.ComponentModel.ReadOnly(true)]
        public string ItemCategory
        {
            get
            {
                return this.m_ItemCategory;
            }
            set
            {
                if (IsReadOnly("ItemCategory"))
                {
                    this.m_ItemCategory = value;
                }
            }
        }

        [System.ComponentModel.ReadOnly(true)]
        public int UploadItemSize
        {
            get
            {
                return this.m_UploadItemSize;
            }
            set
            {
                if (IsReadOnly("UploadItemSize"))
                {
                    this.m_UploadItemSize = value;
                }
            }
        }

        [System.ComponentModel.ReadOnly(true)]
        public int ItemsStored
        {
            get
            {
                return this.m_ItemsStored;
            }
            set
            {
                if (IsReadOnly("ItemsStored"))
                {
                    this.m_ItemsStored = value;
                }
            }
        }

        [System.ComponentModel.ReadOnly(true)]
        public ushort RawBitsPerChannel
        {
            get
            {
                return this.m_RawBitsPerChannel;
            }
            set
            {
                if (IsReadOnly("RawBitsPerChannel"))
                {
                    this.m_RawBitsPerChannel = value;
                }
            }
        }

        /// <summary>
        /// The list is kept by reference, not copied, so items a caller adds or removes later
        /// change which values the CurrentIntent setter will accept.
        /// </summary>
        [System.ComponentModel.ReadOnly(true)]
        public List<CurrentIntent> CurrentIntents
        {
            get
            {
                return this.m_CurrentIntents;
            }
            set
            {
                if (IsReadOnly("CurrentIntents"))
                {
                    // Assigning null here makes every later CurrentIntent assignment a no-op.
                    this.m_CurrentIntents = value;
                }
            }
        }

        [System.ComponentModel.ReadOnly(true)]
        public int Invert
        {
            get
            {
                return this.m_Invert;
            }
            set
            {
                if (IsReadOnly("Invert"))
                {
                    this.m_Invert = value;
                }
            }
        }

        [System.ComponentModel.ReadOnly(true)]
        public Mirror Mirror
        {
            get
            {
                return this.m_Mirror;
            }
            set
            {
                if (IsReadOnly("Mirror"))
                {
                    // Mirror values outside MirrorRange are dropped silently, like the other
                    // enum-checked item properties.
                    if (Utilities.ValidateEnum(value, WiaProperties.MirrorRange))
                    {
                        this.m_Mirror = value;
                    }
                }
            }
        }

        [System.ComponentModel.ReadOnly(true)]
        public int WarmUpTime
        {
            get
            {
                return this.m_WarmUpTime;
            }
            set
            {
                if (IsReadOnly("WarmUpTime"))
                {
                    this.m_WarmUpTime = value;
                }
            }
        }

        /// <summary>
        /// Upper bound for HorizontalExtent; assign it before the extent, since the extent setter
        /// compares against whatever value is current.
        /// </summary>
        [System.ComponentModel.ReadOnly(true)]
        public int MaxHorizontalSize
        {
            get
            {
                return this.m_MaxHorizontalSize;
            }
            set
            {
                if (IsReadOnly("MaxHorizontalSize"))
                {
                    this.m_MaxHorizontalSize = value;
                }
            }
        }

        /// <summary>
        /// Upper bound for VerticalExtent; like MaxHorizontalSize it must be assigned first for a
        /// positive extent to be kept.
        /// </summary>
        [System.ComponentModel.ReadOnly(true)]
        public int MaxVerticalSize
        {
            get
            {
                return this.m_MaxVerticalSize;
            }
            set
            {
                if (IsReadOnly("MaxVerticalSize"))
                {
                    this.m_MaxVerticalSize = value;
                }
            }
        }

        [System.ComponentModel.ReadOnly(true)]
        public int MinHorizontalSize
        {
            get
            {
                return this.m_MinHorizontalSize;
            }
            set
            {
                if (IsReadOnly("MinHorizontalSize"))
                {
                    this.m_MinHorizontalSize = value;
                }
            }
        }

        [System.ComponentModel.ReadOnly(true)]
        public int MinVerticalSize
        {
            get
            {
                return this.m_MinVerticalSize;
            }
            set
            {
                if (IsReadOnly("MinVerticalSize"))
                {
                    this.m_MinVerticalSize = value;
                }
            }
        }

        [System.ComponentModel.ReadOnly(true)]
        public HorizontalRegistration SheetFeederRegistration
        {
            get
            {
                return this.m_SheetFeederRegistration;
            }
            set
            {
                if (IsReadOnly("SheetFeederRegistration"))
                {
                    // Checked against SheetFeederRegistrationRange; an unlisted value is ignored
                    // and the previous registration stays.
                    if (Utilities.ValidateEnum(value, WiaProperties.SheetFeederRegistrationRange))
                    {
                        this.m_SheetFeederRegistration = value;
                    }
                }
            }
        }

        /// <summary>
        /// A nonzero value here is what allows HorizontalResolution to be stored, so set this
        /// first.
        /// </summary>
        [System.ComponentModel.ReadOnly(true)]
        public int HorizontalOpticalResolution
        {
            get
            {
                return this.m_HorizontalOpticalResolution;
            }
            set
            {
                if (IsReadOnly("HorizontalOpticalResolution"))
                {
                    this.m_HorizontalOpticalResolution = value;
                }
            }
        }

        /// <summary>
        /// A nonzero value here is what allows VerticalResolution to be stored, so set this first.
        /// </summary>
        [System.ComponentModel.ReadOnly(true)]
        public int VerticalOpticalResolution
        {
            get
            {
                return this.m_VerticalOpticalResolution;
            }
            set
            {
                if (IsReadOnly("VerticalOpticalResolution"))
                {
                    this.m_VerticalOpticalResolution = value;
                }
            }
        }

        [System.ComponentModel.ReadOnly(true)]
        public int PageWidth
        {
            get
            {
                return this.m_PageWidth;
            }
            set
            {
                if (IsReadOnly("PageWidth"))
                {
                    this.m_PageWidth = value;
                }
            }
        }

        [System.ComponentModel.ReadOnly(true)]
        public int PageHeight
        {
            get
            {
                return this.m_PageHeight;
            }
            set
            {
                if (IsReadOnly("PageHeight"))
                {
                    this.m_PageHeight = value;
                }
            }
        }

        [System.ComponentModel.ReadOnly(true)]
        public Preview Preview
        {
            get
            {
                return this.m_Preview;
            }
            set
            {
                if (IsReadOnly("Preview"))
                {
                    // Stored without any range check, unlike PreviewType and ShowPreviewControl.
                    this.m_Preview = value;
                }
            }
        }

        [System.ComponentModel.ReadOnly(true)]
        public ShowPreviewControl ShowPreviewControl
        {
            get
            {
                return this.m_ShowPreviewControl;
            }
            set
            {
                if (IsReadOnly("ShowPreviewControl"))
                {
                    // Kept only when it falls within ShowPreviewControlRange.
                    if (Utilities.ValidateEnum(value, WiaProperties.ShowPreviewControlRange))
                    {
                        this.m_ShowPreviewControl = value;
                    }
                }
            }
        }

        [System.ComponentModel.ReadOnly(true)]
        public int SupportsChildItemCreation {
            get {
                return this.m_SupportsChildItemCreation;
            }
            set {
                if (IsReadOnly("SupportsChildItemCreation")) {
                    this.m_SupportsChildItemCreation = value;
                }
            }
        }

        [System.ComponentModel.ReadOnly(true)]
        public PreviewType PreviewType {
            get {
                return this.m_PreviewType;
            }
            set {
                if (IsReadOnly("PreviewType")) {
                    // Kept only when it falls within PreviewTypeRange; otherwise the assignment
                    // has no effect.
                    if (Utilities.ValidateEnum(value, WiaProperties.PreviewTypeRange)) {
                        this.m_PreviewType = value;
                    }
                }
            }
        }

        [System.ComponentModel.ReadOnly(true)]
        public TransferCapabilities TransferCapabilities
        {
            get
            {
                return this.m_TransferCapabilities;
            }
            set
            {
                if (IsReadOnly("TransferCapabilities"))
                {
                    // Kept only when it falls within TransferCapabilitiesRange.
                    if (Utilities.ValidateEnum(value, WiaProperties.TransferCapabilitiesRange))
                    {
                        this.m_TransferCapabilities = value;
                    }
                }
            }
        }
        
        #endregion

        /// <summary>
        /// Reports true regardless of state, and the setter stores nothing, so m_IsUnlocked never
        /// changes through this property.
        /// </summary>
        internal bool IsUnlocked {
            get {
                return true;
            }
            set {
            }
        }

        #region Properties - Independent and dependent
        /// <summary>
        /// Unlike the item properties above, this group carries no ReadOnly attribute; AccessRights
        /// skips the IsReadOnly guard and is checked only against AccessRightsRange.
        /// </summary>
        public AccessRights AccessRights
        {
            get
            {
                return this.m_AccessRights;
            }
            set
            {
                if (Utilities.ValidateEnum(value, WiaProperties.AccessRightsRange))
                {
                    this.m_AccessRights = value;
                }
            }
        }

        public DataType DataType
        {
            get
            {
                return this.m_DataType;
            }
            set
            {
                // The stored DataType also drives the CurrentIntent getter while no explicit
                // intent is set.
                if (Utilities.ValidateEnum(value, WiaProperties.DataTypeRange))
                {
                    this.m_DataType = value;
                }
            }
        }

        public int Depth
        {
            get
            {
                return this.m_Depth;
            }
            set
            {
                // Accepts 1 through 76 inclusive; zero, negatives and 77 or more are dropped, so
                // the field stays at 0 until a valid depth arrives.
                if ((value > 0) && (value <= 76))
                {
                    this.m_Depth = value;
                }
            }
        }

        public ImageFormat Format
        {
            get
            {
                return this.m_Format;
            }
            set
            {
                if (IsReadOnly("Format"))
                {
                    if (Utilities.ValidateEnum(value, WiaProperties.FormatRange))
                    {
                        this.m_Format = value;
                    }

                    // This test sits outside the validation block, so assigning BMP reaches the
                    // Compression reset whether or not m_Format was changed.
                    if (value == ImageFormat.BMP)
                    {
                        // Goes through the Compression setter rather than the field, so None must
                        // pass CompressionRange to take effect; a compression chosen earlier is
                        // replaced when the format becomes BMP.
                        this.Compression = Compression.None;
                    }
                }
            }
        }

        public Compression Compression
        {
            get
            {
                return this.m_Compression;
            }
            set
            {
                if (IsReadOnly("Compression"))
                {
                    // A value outside CompressionRange is ignored, which also applies to the reset
                    // coming from the Format setter.
                    if (Utilities.ValidateEnum(value, WiaProperties.CompressionRange))
                    {
                        this.m_Compression = value;
                    }
                }
            }
        }

        public MediaType MediaType
        {
            get
            {
                return this.m_MediaType;
            }
            set
            {
                if (IsReadOnly("MediaType"))
                {
                    // Kept only when it falls within MediaTypeRange.
                    if (Utilities.ValidateEnum(value, WiaProperties.MediaTypeRange))
                    {
                        this.m_MediaType = value;
                    }
                }
            }
        }

        public Planar Planar
        {
            get
            {
                return this.m_Planar;
            }
            set
            {
                if (IsReadOnly("Planar"))
                {
                    // Kept only when it falls within PlanarRange.
                    if (Utilities.ValidateEnum(value, WiaProperties.PlanarRange))
                    {
                        this.m_Planar = value;
                    }
                }
            }
        }

        /// <summary>Current intent.</summary>
        public CurrentIntent CurrentIntent
        {
            get
            {
                // None means no explicit intent has been stored, so a value is derived instead.
                if (m_CurrentIntent == CurrentIntent.None)
                {
                    // Example: with m_CurrentIntent None and a DataType whose numeric value is 3,
                    // the result is Color; with a numeric value of 5 it is None. The derivation
                    // only affects the returned value and leaves the field unchanged.
                    if ((int)this.DataType <= 4)
                    {
                        return CurrentIntent.Color;
                    }
                    else
                    {
                        return CurrentIntent.None;
                    }
                }
                else
                {
                    return this.m_CurrentIntent;
                }
            }
            set
            {
                // Three tests in order: the allowed list must exist, the value must share at least
                // one bit with the WiaProperties.CurrentIntentSet mask, and the list must contain
                // the value. A value whose bits miss the mask is ignored even if it is in the
                // list, and failing any test raises no error.
                if ((this.m_CurrentIntents != null) && (((int)value & (int)WiaProperties.CurrentIntentSet)  != 0))
                {
                    if (this.m_CurrentIntents.Contains(value))
                    {
                        this.m_CurrentIntent = value;
                    }
                }
            }
        }

        public int HorizontalResolution
        {
            get
            {
                return this.m_HorizontalResolution;
            }
            set
            {
                if (IsReadOnly("HorizontalResolution"))
                {
                    // Example: with HorizontalOpticalResolution 0, setting 300 is ignored; after
                    // HorizontalOpticalResolution is set to 600, the same assignment stores 300.
                    // The new value itself is not compared with the optical resolution.
                    if (this.m_HorizontalOpticalResolution != 0)
                    {
                        this.m_HorizontalResolution = value;
                    }
                }
            }
        }

        public int VerticalResolution
        {
            get
            {
                return this.m_VerticalResolution;
            }
            set
            {
                if (IsReadOnly("VerticalResolution"))
                {
                    // Same rule as HorizontalResolution, gated on the vertical optical resolution
                    // being nonzero.
                    if (this.m_VerticalOpticalResolution != 0)
                    {
                        this.m_VerticalResolution = value;
                    }
                }
            }
        }

        public int HorizontalStartPosition
        {
            get
            {
                return this.m_HorizontalStartPosition;
            }
            set
            {
                // Accepts 0 through 0xffff (65535) inclusive; negative or larger positions are
                // dropped.
                if ((value >= 0) && (value <= 0xffff))
                {
                    this.m_HorizontalStartPosition = value;
                }
            }
        }

        public int VerticalStartPosition
        {
            get
            {
                return this.m_VerticalStartPosition;
            }
            set
            {
                // Same 0 to 65535 window as the horizontal start position.
                if ((value >= 0) && (value <= 0xffff))
                {
                    this.m_VerticalStartPosition = value;
                }
            }
        }

        public int HorizontalExtent
        {
            get
            {
                return this.m_HorizontalExtent;
            }
            set
            {
                if (IsReadOnly("HorizontalExtent"))
                {
                    // Compared with MaxHorizontalSize as it stands now; for example, a maximum of
                    // 8500 keeps 8500 but drops 8501. There is no lower bound, so negative extents
                    // pass.
                    if (value <= MaxHorizontalSize)
                    {
                        this.m_HorizontalExtent = value;
                    }
                }
            }
        }

        public int VerticalExtent
        {
            get
            {
                return this.m_VerticalExtent;
            }
            set
            {
                if (IsReadOnly("VerticalExtent"))
                {
                    // Compared with the current MaxVerticalSize, with no lower bound, exactly as
                    // for the horizontal extent.
                    if (value <= MaxVerticalSize)
                    {
                        this.m_VerticalExtent = value;
                    }
                }
            }
        }

        public PhotometricInterpretation PhotometricInterpretation
        {
            get
            {
                return this.m_PhotometricInterpretation;
            }
            set
            {
                // No IsReadOnly guard here; only the enum range is checked.
                if (Utilities.ValidateEnum(value, WiaProperties.PhotometricInterpretationRange))
                {
                    this.m_PhotometricInterpretation = value;
                }
            }
        }

        public int Brightness
        {
            get
            {
                return this.m_Brightness;
            }
            set
            {
                // Accepts -1000 through 1000 inclusive (0x3e8 is 1000); for example, 1000 is kept
                // and 1001 is ignored. Contrast, Threshold, DeskewX and DeskewY use the same
                // bounds.
                if ((value >= -1000) && (value <= 0x3e8))
                {
                    this.m_Brightness = value;
                }
            }
        }

        public int Contrast
        {
            get
            {
                return this.m_Contrast;
            }
            set
            {
                // Same -1000 to 1000 window as Brightness.
                if ((value >= -1000) && (value <= 0x3e8))
                {
                    this.m_Contrast = value;
                }
            }
        }

        public OrientationAndRotation Orientation
        {
            get
            {
                return this.m_Orientation;
            }
            set
            {
                // Orientation and Rotation share OrientationAndRotationRange, so both accept the
                // same set of values.
                if (Utilities.ValidateEnum(value, WiaProperties.OrientationAndRotationRange))
                {
                    this.m_Orientation = value;
                }
            }
        }

        public OrientationAndRotation Rotation
        {
            get
            {
                return this.m_Rotation;
            }
            set
            {
                if (Utilities.ValidateEnum(value, WiaProperties.OrientationAndRotationRange))
                {
                    this.m_Rotation = value;
                }
            }
        }

        public int Threshold
        {
            get
            {
                return this.m_Threshold;
            }
            set
            {
                // Same -1000 to 1000 window as Brightness.
                if ((value >= -1000) && (value <= 0x3e8))
                {
                    this.m_Threshold = value;
                }
            }
        }

        public int DeskewX
        {
            get
            {
                return this.m_DeskewX;
            }
            set
            {
                // Same -1000 to 1000 window; out-of-range values leave the previous skew.
                if ((value >= -1000) && (value <= 0x3e8))
                {
                    this.m_DeskewX = value;
                }
            }
        }

        public int DeskewY
        {
            get
            {
                return this.m_DeskewY;
            }
            set
            {
                if ((value >= -1000) && (value <= 0x3e8))
                {
                    this.m_DeskewY = value;
                }
            }
        }

        public SegmentationFilter Segmentation
        {
            get
            {
                return this.m_Segmentation;
            }
            set
            {
                if (Utilities.ValidateEnum(value, WiaProperties.SegmentationFilterRange))
                {
                    // While long-document handling is selected, any valid filter request is
                    // replaced by NoFilter, so in that mode the stored filter can only be
                    // NoFilter.
                    if (this.DocumentHandlingSelect == DocumentHandlingSelect.HandleLongDocument) {
                        this.m_Segmentation = SegmentationFilter.NoFilter;
                    }
                    else {
                        this.m_Segmentation = value;
                    }
                }
            }
        }

        public DocumentHandlingSelect DocumentHandlingSelect {
            get {
                return this.m_DocumentHandlingSelect;
            }
            set {
                if (Utilities.ValidateEnum(value, WiaProperties.DocumentHandlingSelectRange)) {
                    // Segmentation is reset before the field changes, so the Segmentation setter
                    // still sees the old handling mode and stores NoFilter through its else
                    // branch. Once the field holds HandleLongDocument, later Segmentation
                    // assignments are forced to NoFilter as well. NoFilter must pass
                    // SegmentationFilterRange for the reset to happen.
                    if (value == DocumentHandlingSelect.HandleLongDocument) {
                        this.Segmentation = SegmentationFilter.NoFilter;
                    }
                    this.m_DocumentHandlingSelect = value;
                }
            }
        }

        public int Pages
        {
            get
            {
                return this.m_Pages;
            }
            set
            {
                // Any positive count is accepted; zero or a negative value leaves the previous
                // count, which starts at 0.
                if (value > 0)
                {
                    this.m_Pages = value;
                }
            }
        }

        /// <summary>Page size.</summary>
        public PageSize PageSize
        {
            get
            {
                return this.m_PageSize;
            }
            set
            {
                // Checks membership in an explicit list of PageSize members rather than in a
                // WiaProperties range; a member left out of this list, or any number cast to
                // PageSize that matches none of them, is rejected.
                if (((((((((value == PageSize.Custom) || (value == PageSize.UsLetter)) || ((value == PageSize.UsLegal) || (value == PageSize.CSize))) || (((value == PageSize.Dsize) || (value == PageSize.ESize)) || ((value == PageSize.A4) || (value == PageSize.A4Small)))) || ((((value == PageSize.A5) || (value == PageSize.A5Wide)) || ((value == PageSize.A8) || (value == PageSize.B5)))) || ((((value == PageSize.CardA6) || (value == PageSize.CardHagakiA6)) || ((value == PageSize.CreditCard) || (value == PageSize.IndexCard)))) || (((value == PageSize.Maximum) || (value == PageSize.Photograph4R)) || ((value == PageSize.Photograph2R) || (value == PageSize.Postcard)))) || ((((value == PageSize.FullscreenPreview) || (value == PageSize.ImageSize)) || (value == PageSize.Benewlang)) || ((value == PageSize.Benewlang_L) || (value == PageSize.Benewlang_S)))) || (value == PageSize.DscShared)))) {
                    m_PageSize = value;
                }
                else {
                    // The only setter here that throws on bad input; every other setter ignores
                    // bad input silently, so callers assigning PageSize need to handle
                    // ArgumentException.
                    throw new ArgumentException("Value not found in ItemPageSize.");
                }
            }
        }

        public FilmScanMode FilmScanMode
        {
            get
            {
                return this.m_FilmScanMode;
            }
            set
            {
                // Kept only when it falls within FilmScanModeRange; Lamp and AutoDeskew follow the
                // same pattern with their own ranges.
                if (Utilities.ValidateEnum(value, WiaProperties.FilmScanModeRange))
                {
                    this.m_FilmScanMode = value;
                }
            }
        }

        public Lamp Lamp
        {
            get
            {
                return this.m_Lamp;
            }
            set
            {
                if (Utilities.ValidateEnum(value, WiaProperties.LampRange))
                {
                    this.m_Lamp = value;
                }
            }
        }

        public int AutoOff
        {
            get
            {
                return this.m_AutoOff;
            }
            set
            {
                // The upper bound equals int.MaxValue, so in effect only negative values are
                // rejected.
                if ((value >= 0) && (value <= 0x7fffffff))
                {
                    this.m_AutoOff = value;
                }
            }
        }

        public AutoDeskew AutoDeskew
        {
            get
            {
                return this.m_AutoDeskew;
            }
            set
            {
                if (Utilities.ValidateEnum(value, WiaProperties.AutoDeskewRange))
                {
                    this.m_AutoDeskew = value;
                }
            }
        }

        public int HorizontalScaling
        {
            get
            {
                return this.m_HorizontalScaling;
            }
            set
            {
                // Accepts 1 through 0x2710 (10000) inclusive; zero is rejected, so the field keeps
                // its default of 0 until a value in range is assigned.
                if ((value >= 1) && (value <= 0x2710))
                {
                    this.m_HorizontalScaling = value;
                }
            }
        }

        public int VerticalScaling
        {
            get
            {
                return this.m_VerticalScaling;
            }
            set
            {
                // Same 1 to 10000 window as HorizontalScaling.
                if ((value >= 1) && (value <= 0x2710))
                {
                    this.m_VerticalScaling = value;
                }
            }
        }

        public string FilmNodeName {
            get {
                return this.m_FilmNodeName;
            }
            set {
                // No check at all; null and empty strings are stored as given.
                this.m_FilmNodeName = value;
            }
        }
        #endregion

        /// <summary>
        /// A true result lets the calling setter continue to its own checks; the method ignores its
        /// argument and returns true for every name, so it never blocks an assignment.
        /// </summary>
        private bool IsReadOnly(string Name)
        {
            return true;
        }
    }
}
