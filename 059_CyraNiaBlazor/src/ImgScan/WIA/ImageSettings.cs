/*
 * Holds one set of scan-image settings as a long list of properties, each of which either forwards
 * to a reflected object held in the item field or falls back to its own private backing field.
 * Most getters ask the Invoke helper for the member named after the property and use the backing
 * field when that yields null. Setters first consult IsReadOnly, then write through Invoke when
 * item is non-null and into the backing field otherwise. IsReadOnly combines three pieces of
 * state: the holdIsReadOnly override set by SetInternal, the _isReadOnly flag chosen by the
 * constructor, and a ReadOnlyAttribute looked up by reflection on the named property. The public
 * constructor leaves everything writable, while the internal one can lock the attributed
 * properties until SetInternal(true) lifts the lock.
 */
using CyraNia.Blazor.Utilities;
using System.Collections.Generic;
using System.ComponentModel;
using static CyraNia.Blazor.Utilities.Protector;
using static CyraNia.Blazor.Utilities.DynamicReflection;

namespace CyraNia.Blazor.ImgScan.WIA
{
    /// <summary>
    /// Properties in the first region carry [ReadOnly(true)], so IsReadOnly can block them. Those
    /// in the Get/Set region carry no such attribute, so IsReadOnly never blocks them and their
    /// setters always run.
    /// </summary>
    public class ImageSettings
    {
        #region Class Variables
        /// <summary>
        /// Object the properties are read from and written to by name; while it is null, setters
        /// store into the matching _inner field instead. Neither constructor assigns it, so a
        /// freshly built instance starts out using only its local fields.
        /// </summary>
        object? item = null;
        /// <summary>
        /// Lock flag read by IsReadOnly. Its initializer of true is replaced in both constructor
        /// bodies before any property can be reached: the public constructor clears it and the
        /// internal one copies its argument.
        /// </summary>
        private bool _isReadOnly = true;
        /// <summary>
        /// Fallback values that getters return when Invoke yields null; string fallbacks start
        /// empty rather than null, so a fresh unattached instance reports empty strings.
        /// </summary>
        string itemName_inner = string.Empty;
        string fullItemName_inner = string.Empty;
        ushort itemTime_inner = 0;
        /// <summary>
        /// Enum-typed fallbacks initialised with the literal 0, which C# converts implicitly to any
        /// enum type, so they start at the enum's zero value whether or not a named member has that
        /// value.
        /// </summary>
        WiaItemFlag itemFlags_inner = 0;
        string preferredFormat_inner = string.Empty;


        int horizontalResolution_inner = 0;
        int verticalResolution_inner = 0;
        int horizontalStartPosition_inner = 0;
        int verticalStartPosition_inner = 0;
        int horizontalExtent_inner = 0;
        int verticalExtent_inner = 0;
        PhotometricInterpretation photometricInterpretation_inner = 0;
        int brightness_inner = 0;
        int contrast_inner = 0;
        OrientationAndRotation orientation_inner = 0;
        OrientationAndRotation rotation_inner = 0;
        int threshold_inner = 0;
        int deskewX_inner = 0;
        int deskewY_inner = 0;

        SegmentationFilter segmentation_inner = 0;
        DocumentHandlingSelect documentHandling_inner = 0;
        int itemsStored_inner = 0;
        /// <summary>
        /// Unlike the zero-initialised fallbacks around it, PageSize starts at the named member
        /// Letter, so an instance with no item reports Letter until the property is assigned.
        /// </summary>
        PageSize pageSize_inner = PageSize.Letter;

        HorizontalRegistration sheetFeederRegistration_inner = 0;
        Mirror mirror_inner = 0;

        int channelsPerPixel_inner = 0;
        int bitsPerChannel_inner = 0;
        int pixelsPerLine_inner = 0;
        int bytesPerLine_inner = 0;
        int numberOfLines_inner = 0;
        int gammaCurves_inner = 0;
        int itemSize_inner = 0;
        int colorProfile_inner = 0;
        int minBufferSize_inner = 0;
        int bufferSize_inner = 0;
        int regionType_inner = 0;
        string icmProfileName_inner = string.Empty;
        int appColorMapping_inner = 0;
        string streamCompatibilityID_inner = string.Empty;
        string filenameExtension_inner = string.Empty;

        SuppressPropertyPage suppressPropertyPage_inner = 0;
        string itemCategory_inner = string.Empty;
        int uploadItemSize_inner = 0;
        ushort rawBitsPerChannel_inner = 0;
        /// <summary>
        /// Stays null until CurrentIntents is assigned; that property's getter reads only this
        /// field, so null is what it reports before the first accepted assignment.
        /// </summary>
        List<CurrentIntent>? currentIntents_inner = null;


        private int _invert_inner = 0;
        private int _warmUpTime_inner = 0;
        private int _maxHorizontalSize_inner = 0;
        private int _maxVerticalSize_inner = 0;
        private int _minHorizontalSize_inner = 0;
        private int _minVerticalSize_inner = 0;
        private Preview _preview_inner = 0;
        /// <summary>
        /// No initializer here, but as a class field it still starts at the default, zero, value of
        /// ShowPreviewControl, like the explicitly zeroed fields beside it.
        /// </summary>
        private ShowPreviewControl _showPreview_inner;
        private int _supportsChildItemCreation_inner = 0;
        private PreviewType _previewType_inner = 0;
        private TransferCapabilities _transferCapabilities_inner = 0;
        private AccessRights _accessRights_inner = 0;
        private DataType _dataType_inner = 0;
        private int _depth_inner = 0;
        private ImageFormat _format_inner = 0;
        private Compression _compression_inner = 0;
        private MediaType _mediaType_inner = 0;
        private Planar _planar_inner = 0;

        /// <summary>
        /// Fallbacks for Pages through VerticalScaling, whose getters test item for null
        /// themselves, so these fields are read only when no item is attached; filmNodeName_inner
        /// instead backs a getter using the ?? form.
        /// </summary>
        int pages_inner = 0;
        FilmScanMode filmScanMode_inner = 0;
        Lamp lamp_inner = 0;
        int autoOff_inner = 0;
        AutoDeskew autoDeskew_inner = 0;
        int horizontalScaling_inner = 0;
        int verticalScaling_inner = 0;
        private string filmNodeName_inner = string.Empty;
        #endregion

        #region ReadOnly Properties
        /// <summary>
        /// Marks the property as one IsReadOnly may block: on a locked instance with the override
        /// off, assignments to it are silently dropped and the old value stays.
        /// </summary>
        [ReadOnly(true)]
        public string ItemName
        {
            // Returns what Invoke reports for ItemName and falls back to itemName_inner only when
            // that result is null.
            get => Invoke<string?>(item, "ItemName") ?? itemName_inner;
            // The same setter shape recurs throughout, except in CurrentIntents: ask IsReadOnly
            // with the property's own name, then write either through item or into the backing
            // field, never both.
            set
            {
                // The string passed must equal the declared property name, because IsReadOnly
                // finds the attribute through GetProperty; nameof keeps the two in step if the
                // property is renamed.
                if (!IsReadOnly(nameof(ItemName)))
                {
                    // Once an item is attached the value goes only to it, so itemName_inner keeps
                    // whatever it held before and is seen again only when Invoke yields null.
                    if (item != null)
                    {
                        // Uses the same name string as the getter, so the read and the write
                        // address the same member of item.
                        Invoke(item, "ItemName", value);
                    }
                    else
                    {
                        // Reached only when no item is attached; the getter returns this value
                        // whenever Invoke yields null.
                        itemName_inner = value;
                    }
                }
            }
        }
        [ReadOnly(true)]
        public string FullItemName
        {
            // Same shape as ItemName with its own backing field; the two names are stored
            // independently and nothing here derives one from the other.
            get => Invoke<string?>(item, "FullItemName") ?? fullItemName_inner;
            set
            {
                if (!IsReadOnly(nameof(FullItemName)))
                {
                    if (item != null)
                    {
                        Invoke(item, "FullItemName", value);
                    }
                    else
                    {
                        fullItemName_inner = value;
                    }
                }
            }
        }

        [ReadOnly(true)]
        public ushort ItemTime
        {
            // ItemTime is a ushort read through Invoke<ushort?>, so the fallback is chosen only on
            // null; a reflected 0 is returned as 0, not replaced by itemTime_inner.
            get => Invoke<ushort?>(item, "ItemTime") ?? itemTime_inner;
            set
            {
                if (!IsReadOnly(nameof(ItemTime)))
                {
                    if (item != null)
                    {
                        Invoke(item, "ItemTime", value);
                    }
                    else
                    {
                        itemTime_inner = value;
                    }
                }
            }
        }
        [ReadOnly(true)]
        public WiaItemFlag ItemFlags
        {
            // Same null-coalescing read typed as a nullable WiaItemFlag; a flags value of 0 from
            // the item is a real value and does not trigger the fallback.
            get => Invoke<WiaItemFlag?>(item, "ItemFlags") ?? itemFlags_inner;
            set
            {
                if (!IsReadOnly(nameof(ItemFlags)))
                {
                    if (item != null)
                    {
                        Invoke(item, "ItemFlags", value);
                    }
                    else
                    {
                        itemFlags_inner = value;
                    }
                }
            }
        }
        [ReadOnly(true)]
        public string PreferredFormat
        {
            // String property with the ItemName rules: a non-null string from the item wins,
            // otherwise preferredFormat_inner is returned.
            get => Invoke<string?>(item, "PreferredFormat") ?? preferredFormat_inner;
            set
            {
                if (!IsReadOnly(nameof(PreferredFormat)))
                {
                    if (item != null)
                    {
                        Invoke(item, "PreferredFormat", value);
                    }
                    else
                    {
                        preferredFormat_inner = value;
                    }
                }
            }
        }
        [ReadOnly(true)]
        public int ChannelsPerPixel
        {
            // Int properties read through Invoke<int?>, so the backing field is used only when the
            // item yields no value; their fields start at 0, so an unattached instance reports 0.
            get => Invoke<int?>(item, "ChannelsPerPixel") ?? channelsPerPixel_inner;
            set
            {
                if (!IsReadOnly(nameof(ChannelsPerPixel)))
                {
                    if (item != null)
                    {
                        Invoke(item, "ChannelsPerPixel", value);
                    }
                    else
                    {
                        channelsPerPixel_inner = value;
                    }
                }
            }
        }
        /// <summary>
        /// Worked case: with item null and the lock off, setting BitsPerChannel to 8 stores 8 in
        /// bitsPerChannel_inner, and the getter then returns 8 whenever Invoke yields null.
        /// </summary>
        [ReadOnly(true)]
        public int BitsPerChannel
        {
            get => Invoke<int?>(item, "BitsPerChannel") ?? bitsPerChannel_inner;
            set
            {
                if (!IsReadOnly(nameof(BitsPerChannel)))
                {
                    if (item != null)
                    {
                        Invoke(item, "BitsPerChannel", value);
                    }
                    else
                    {
                        bitsPerChannel_inner = value;
                    }
                }
            }
        }
        [ReadOnly(true)]
        public int PixelsPerLine
        {
            // Stored independently of the other image-geometry values; assigning PixelsPerLine
            // recomputes nothing else.
            get => Invoke<int?>(item, "PixelsPerLine") ?? pixelsPerLine_inner;
            set
            {
                if (!IsReadOnly(nameof(PixelsPerLine)))
                {
                    if (item != null)
                    {
                        Invoke(item, "PixelsPerLine", value);
                    }
                    else
                    {
                        pixelsPerLine_inner = value;
                    }
                }
            }
        }
        /// <summary>
        /// Nothing here derives BytesPerLine from PixelsPerLine, ChannelsPerPixel or
        /// BitsPerChannel, so locally set values for the four can disagree.
        /// </summary>
        [ReadOnly(true)]
        public int BytesPerLine
        {
            get => Invoke<int?>(item, "BytesPerLine") ?? bytesPerLine_inner;
            set
            {
                if (!IsReadOnly(nameof(BytesPerLine)))
                {
                    if (item != null)
                    {
                        Invoke(item, "BytesPerLine", value);
                    }
                    else
                    {
                        bytesPerLine_inner = value;
                    }
                }
            }
        }
        [ReadOnly(true)]
        public int NumberOfLines
        {
            // NumberOfLines follows the same forwarding rule; on a locked instance with no
            // override, an assignment is dropped and the getter keeps reporting the previous
            // value.
            get => Invoke<int?>(item, "NumberOfLines") ?? numberOfLines_inner;
            set
            {
                if (!IsReadOnly(nameof(NumberOfLines)))
                {
                    if (item != null)
                    {
                        Invoke(item, "NumberOfLines", value);
                    }
                    else
                    {
                        numberOfLines_inner = value;
                    }
                }
            }
        }
        [ReadOnly(true)]
        public int GammaCurves
        {
            // GammaCurves is an int like its neighbours, so its fallback starts at 0.
            get => Invoke<int?>(item, "GammaCurves") ?? gammaCurves_inner;
            set
            {
                if (!IsReadOnly(nameof(GammaCurves)))
                {
                    if (item != null)
                    {
                        Invoke(item, "GammaCurves", value);
                    }
                    else
                    {
                        gammaCurves_inner = value;
                    }
                }
            }
        }
        [ReadOnly(true)]
        public int ItemSize
        {
            get => Invoke<int?>(item, "ItemSize") ?? itemSize_inner;
            set
            {
                if (!IsReadOnly(nameof(ItemSize)))
                {
                    if (item != null)
                    {
                        Invoke(item, "ItemSize", value);
                    }
                    else
                    {
                        itemSize_inner = value;
                    }
                }
            }
        }
        [ReadOnly(true)]
        public int ColorProfile
        {
            // Forwarding int property keyed by the literal name ColorProfile; the getter and
            // setter must keep using the same string.
            get => Invoke<int?>(item, "ColorProfile") ?? colorProfile_inner;
            set
            {
                if (!IsReadOnly(nameof(ColorProfile)))
                {
                    if (item != null)
                    {
                        Invoke(item, "ColorProfile", value);
                    }
                    else
                    {
                        colorProfile_inner = value;
                    }
                }
            }
        }
        [ReadOnly(true)]
        public int MinBufferSize
        {
            // MinBufferSize and BufferSize are kept separately, with no ordering check between
            // them in either mode.
            get => Invoke<int?>(item, "MinBufferSize") ?? minBufferSize_inner;
            set
            {
                if (!IsReadOnly(nameof(MinBufferSize)))
                {
                    if (item != null)
                    {
                        Invoke(item, "MinBufferSize", value);
                    }
                    else
                    {
                        minBufferSize_inner = value;
                    }
                }
            }
        }

        [ReadOnly(true)]
        public int BufferSize
        {
            // Reads and writes BufferSize on the item under the same name used by IsReadOnly, so
            // all three lookups agree.
            get => Invoke<int?>(item, "BufferSize") ?? bufferSize_inner;
            set
            {
                if (!IsReadOnly(nameof(BufferSize)))
                {
                    if (item != null)
                    {
                        Invoke(item, "BufferSize", value);
                    }
                    else
                    {
                        bufferSize_inner = value;
                    }
                }
            }
        }
        [ReadOnly(true)]
        public int RegionType
        {
            // RegionType forwards like the other int properties and is lockable through its
            // ReadOnly attribute.
            get => Invoke<int?>(item, "RegionType") ?? regionType_inner;
            set
            {
                if (!IsReadOnly(nameof(RegionType)))
                {
                    if (item != null)
                    {
                        Invoke(item, "RegionType", value);
                    }
                    else
                    {
                        regionType_inner = value;
                    }
                }
            }
        }
        [ReadOnly(true)]
        public string IcmProfileName
        {
            // String property whose fallback starts empty, so an unattached instance reports an
            // empty profile name rather than null.
            get => Invoke<string?>(item, "IcmProfileName") ?? icmProfileName_inner;
            set
            {
                if (!IsReadOnly(nameof(IcmProfileName)))
                {
                    if (item != null)
                    {
                        Invoke(item, "IcmProfileName", value);
                    }
                    else
                    {
                        icmProfileName_inner = value;
                    }
                }
            }
        }
        [ReadOnly(true)]
        public int AppColorMapping
        {
            // Plain int forward; the value is passed through without any range check here.
            get => Invoke<int?>(item, "AppColorMapping") ?? appColorMapping_inner;
            set
            {
                if (!IsReadOnly(nameof(AppColorMapping)))
                {
                    if (item != null)
                    {
                        Invoke(item, "AppColorMapping", value);
                    }
                    else
                    {
                        appColorMapping_inner = value;
                    }
                }
            }
        }
        [ReadOnly(true)]
        public string StreamCompatibilityID
        {
            // String forward with the same null-only fallback as the other string properties.
            get => Invoke<string?>(item, "StreamCompatibilityID") ?? streamCompatibilityID_inner;
            set
            {
                if (!IsReadOnly(nameof(StreamCompatibilityID)))
                {
                    if (item != null)
                    {
                        Invoke(item, "StreamCompatibilityID", value);
                    }
                    else
                    {
                        streamCompatibilityID_inner = value;
                    }
                }
            }
        }
        [ReadOnly(true)]
        public string FilenameExtension
        {
            // FilenameExtension is stored as given; no dot or case handling happens in this class.
            get => Invoke<string?>(item, "FilenameExtension") ?? filenameExtension_inner;
            set
            {
                if (!IsReadOnly(nameof(FilenameExtension)))
                {
                    if (item != null)
                    {
                        Invoke(item, "FilenameExtension", value);
                    }
                    else
                    {
                        filenameExtension_inner = value;
                    }
                }
            }
        }
        /// <summary>
        /// The property shares its name with its enum type; nameof yields the simple name either
        /// way, which matches the property IsReadOnly looks up.
        /// </summary>
        [ReadOnly(true)]
        public SuppressPropertyPage SuppressPropertyPage
        {
            get => Invoke<SuppressPropertyPage?>(item, "SuppressPropertyPage") ?? suppressPropertyPage_inner;
            set
            {
                if (!IsReadOnly(nameof(SuppressPropertyPage)))
                {
                    if (item != null)
                    {
                        Invoke(item, "SuppressPropertyPage", value);
                    }
                    else
                    {
                        suppressPropertyPage_inner = value;
                    }
                }
            }
        }
        [ReadOnly(true)]
        public string ItemCategory
        {
            // String forward in the attributed group; the lock applies to it like the rest of this
            // region.
            get => Invoke<string?>(item, "ItemCategory") ?? itemCategory_inner;
            set
            {
                if (!IsReadOnly(nameof(ItemCategory)))
                {
                    if (item != null)
                    {
                        Invoke(item, "ItemCategory", value);
                    }
                    else
                    {
                        itemCategory_inner = value;
                    }
                }
            }
        }
        [ReadOnly(true)]
        public int UploadItemSize
        {
            // UploadItemSize follows the int? read, so a reported 0 is returned as 0 and only null
            // reaches uploadItemSize_inner.
            get => Invoke<int?>(item, "UploadItemSize") ?? uploadItemSize_inner;
            set
            {
                if (!IsReadOnly(nameof(UploadItemSize)))
                {
                    if (item != null)
                    {
                        Invoke(item, "UploadItemSize", value);
                    }
                    else
                    {
                        uploadItemSize_inner = value;
                    }
                }
            }
        }
        /// <summary>
        /// Although its field sits among the document-handling fallbacks, ItemsStored is in the
        /// attributed group, so it is lockable while DocumentHandlingSelect is not.
        /// </summary>
        [ReadOnly(true)]
        public int ItemsStored
        {
            get => Invoke<int?>(item, "ItemsStored") ?? itemsStored_inner;
            set
            {
                if (!IsReadOnly(nameof(ItemsStored)))
                {
                    if (item != null)
                    {
                        Invoke(item, "ItemsStored", value);
                    }
                    else
                    {
                        itemsStored_inner = value;
                    }
                }
            }
        }
        [ReadOnly(true)]
        public ushort RawBitsPerChannel
        {
            // Second ushort property; like ItemTime it reads through Invoke<ushort?> and falls
            // back on null.
            get => Invoke<ushort?>(item, "RawBitsPerChannel") ?? rawBitsPerChannel_inner;
            set
            {
                if (!IsReadOnly(nameof(RawBitsPerChannel)))
                {
                    if (item != null)
                    {
                        Invoke(item, "RawBitsPerChannel", value);
                    }
                    else
                    {
                        rawBitsPerChannel_inner = value;
                    }
                }
            }
        }
        /// <summary>
        /// Unlike the other properties, this list property never reads from item: the getter
        /// returns only the local field.
        /// </summary>
        [ReadOnly(true)]
        public List<CurrentIntent>? CurrentIntents
        {
            get { return currentIntents_inner; }
            set
            {
                if (!IsReadOnly(nameof(CurrentIntents)))
                {
                    // Hands the new list, the property name and item to PropBool before the field
                    // is assigned; this call is made even when item is null.
                    PropBool(value, nameof(CurrentIntents), item);
                    // Stored locally in both modes, so the getter reports the last accepted
                    // assignment whether or not an item is attached. List is a reference type, so
                    // this keeps the caller's list itself and later changes to it show through.
                    currentIntents_inner = value;
                }
            }
        }
        [ReadOnly(true)]
        public int Invert
        {
            // Explicit null test instead of the ?? form: Invoke is called only when an item is
            // attached, and its untyped result is cast to int, so an attached item's null result
            // is not replaced by _invert_inner.
            get
            {
                if (item != null)
                {
                    return (int)Invoke(item, nameof(Invert));
                }
                else
                {
                    return _invert_inner;
                }
            }
            set
            {
                if (!IsReadOnly(nameof(Invert)))
                {
                    if (item != null)
                    {
                        Invoke(item, nameof(Invert), value);
                    }
                    else
                    {
                        _invert_inner = value;
                    }
                }
            }
        }
        [ReadOnly(true)]
        public Mirror Mirror
        {
            // Mirror uses the ?? form again, so a null result from the item falls back to
            // mirror_inner.
            get => Invoke<Mirror?>(item, "Mirror") ?? mirror_inner;
            set
            {
                if (!IsReadOnly(nameof(Mirror)))
                {
                    if (item != null)
                    {
                        Invoke(item, "Mirror", value);
                    }
                    else
                    {
                        mirror_inner = value;
                    }
                }
            }
        }
        [ReadOnly(true)]
        public int WarmUpTime
        {
            // Same explicit-test getter as Invert; the four size limits that follow use it as
            // well.
            get
            {
                if (item != null)
                {
                    return (int)Invoke(item, nameof(WarmUpTime));
                }
                else
                {
                    return _warmUpTime_inner;
                }
            }
            set
            {
                if (!IsReadOnly(nameof(WarmUpTime)))
                {
                    if (item != null)
                    {
                        Invoke(item, nameof(WarmUpTime), value);
                    }
                    else
                    {
                        _warmUpTime_inner = value;
                    }
                }
            }
        }
        [ReadOnly(true)]
        public int MaxHorizontalSize
        {
            // Nothing links the maximum and minimum sizes; a locally set MinHorizontalSize larger
            // than MaxHorizontalSize is stored as given.
            get
            {
                if (item != null)
                {
                    return (int)Invoke(item, nameof(MaxHorizontalSize));
                }
                else
                {
                    return _maxHorizontalSize_inner;
                }
            }
            set
            {
                if (!IsReadOnly(nameof(MaxHorizontalSize)))
                {
                    if (item != null)
                    {
                        Invoke(item, nameof(MaxHorizontalSize), value);
                    }
                    else
                    {
                        _maxHorizontalSize_inner = value;
                    }
                }
            }
        }
        [ReadOnly(true)]
        public int MaxVerticalSize
        {
            // Cast to int on the item path, plain field on the local path, as in
            // MaxHorizontalSize.
            get
            {
                if (item != null)
                {
                    return (int)Invoke(item, nameof(MaxVerticalSize));
                }
                else
                {
                    return _maxVerticalSize_inner;
                }
            }
            set
            {
                if (!IsReadOnly(nameof(MaxVerticalSize)))
                {
                    if (item != null)
                    {
                        Invoke(item, nameof(MaxVerticalSize), value);
                    }
                    else
                    {
                        _maxVerticalSize_inner = value;
                    }
                }
            }
        }
        [ReadOnly(true)]
        public int MinHorizontalSize
        {
            // Minimum size uses the same two-path getter; its setter obeys the ReadOnly attribute
            // like the maximums.
            get
            {
                if (item != null)
                {
                    return (int)Invoke(item, nameof(MinHorizontalSize));
                }
                else
                {
                    return _minHorizontalSize_inner;
                }
            }
            set
            {
                if (!IsReadOnly(nameof(MinHorizontalSize)))
                {
                    if (item != null)
                    {
                        Invoke(item, nameof(MinHorizontalSize), value);
                    }
                    else
                    {
                        _minHorizontalSize_inner = value;
                    }
                }
            }
        }
        [ReadOnly(true)]
        public int MinVerticalSize
        {
            // Last of the four size limits; each keeps its own underscore-prefixed fallback field.
            get
            {
                if (item != null)
                {
                    return (int)Invoke(item, nameof(MinVerticalSize));
                }
                else
                {
                    return _minVerticalSize_inner;
                }
            }
            set
            {
                if (!IsReadOnly(nameof(MinVerticalSize)))
                {
                    if (item != null)
                    {
                        Invoke(item, nameof(MinVerticalSize), value);
                    }
                    else
                    {
                        _minVerticalSize_inner = value;
                    }
                }
            }
        }
        [ReadOnly(true)]
        public HorizontalRegistration SheetFeederRegistration
        {
            // Enum forward with the ?? fallback; sheetFeederRegistration_inner starts at the
            // enum's zero value.
            get => Invoke<HorizontalRegistration?>(item, "SheetFeederRegistration") ?? sheetFeederRegistration_inner;
            set
            {
                if (!IsReadOnly(nameof(SheetFeederRegistration)))
                {
                    if (item != null)
                    {
                        Invoke(item, "SheetFeederRegistration", value);
                    }
                    else
                    {
                        sheetFeederRegistration_inner = value;
                    }
                }
            }
        }

        /// <summary>
        /// Optical resolution, page width and page height each declare their backing field right
        /// after the property rather than in the field region; placement does not affect behaviour.
        /// </summary>
        [ReadOnly(true)]
        public int HorizontalOpticalResolution
        {
            get => Invoke<int?>(item, "HorizontalOpticalResolution") ?? horizontalOpticalResolution_inner;
            set
            {
                if (!IsReadOnly(nameof(HorizontalOpticalResolution)))
                {
                    if (item != null)
                    {
                        Invoke(item, "HorizontalOpticalResolution", value);
                    }
                    else
                    {
                        horizontalOpticalResolution_inner = value;
                    }
                }
            }
        }
        /// <summary>
        /// Backing field for HorizontalOpticalResolution; with no initializer it starts at 0.
        /// </summary>
        int horizontalOpticalResolution_inner;
        [ReadOnly(true)]
        public int VerticalOpticalResolution
        {
            // Vertical counterpart with its own field; the two optical resolutions are stored and
            // locked independently.
            get => Invoke<int?>(item, "VerticalOpticalResolution") ?? verticalOpticalResolution_inner;
            set
            {
                if (!IsReadOnly(nameof(VerticalOpticalResolution)))
                {
                    if (item != null)
                    {
                        Invoke(item, "VerticalOpticalResolution", value);
                    }
                    else
                    {
                        verticalOpticalResolution_inner = value;
                    }
                }
            }
        }
        int verticalOpticalResolution_inner;
        [ReadOnly(true)]
        public int PageWidth
        {
            // PageWidth and PageHeight are separate from PageSize; setting one does not change the
            // others.
            get => Invoke<int?>(item, "PageWidth") ?? pageWidth_inner;
            set
            {
                if (!IsReadOnly(nameof(PageWidth)))
                {
                    if (item != null)
                    {
                        Invoke(item, "PageWidth", value);
                    }
                    else
                    {
                        pageWidth_inner = value;
                    }
                }
            }
        }
        int pageWidth_inner;
        [ReadOnly(true)]
        public int PageHeight
        {
            // Forwarding int property whose backing field follows it below.
            get => Invoke<int?>(item, "PageHeight") ?? pageHeight_inner;
            set
            {
                if (!IsReadOnly(nameof(PageHeight)))
                {
                    if (item != null)
                    {
                        Invoke(item, "PageHeight", value);
                    }
                    else
                    {
                        pageHeight_inner = value;
                    }
                }
            }
        }
        int pageHeight_inner;
        [ReadOnly(true)]
        public Preview Preview
        {
            // Block-bodied getter with the same rule as the expression-bodied ones: the nullable
            // result from Invoke wins unless it is null.
            get { return Invoke<Preview?>(item, nameof(Preview)) ?? _preview_inner; }
            set
            {
                if (!IsReadOnly(nameof(Preview)))
                {
                    if (item != null)
                    {
                        Invoke(item, nameof(Preview), value);
                    }
                    else
                    {
                        _preview_inner = value;
                    }
                }

            }
        }
        [ReadOnly(true)]
        public ShowPreviewControl ShowPreviewControl
        {
            // Falls back to _showPreview_inner, the one field here left without an explicit
            // initializer.
            get { return Invoke<ShowPreviewControl?>(item, nameof(ShowPreviewControl)) ?? _showPreview_inner; }
            set
            {
                if (!IsReadOnly(nameof(ShowPreviewControl)))
                {
                    if (item != null)
                    {
                        Invoke(item, nameof(ShowPreviewControl), value);
                    }
                    else
                    {
                        _showPreview_inner = value;
                    }
                }
            }
        }
        [ReadOnly(true)]
        public int SupportsChildItemCreation
        {
            // Int property in the ?? form, so a reported 0 is returned as 0 rather than replaced
            // by the fallback.
            get { return Invoke<int?>(item, nameof(SupportsChildItemCreation)) ?? _supportsChildItemCreation_inner; }
            set
            {
                if (!IsReadOnly(nameof(SupportsChildItemCreation)))
                {
                    if (item != null)
                    {
                        Invoke(item, nameof(SupportsChildItemCreation), value);
                    }
                    else
                    {
                        _supportsChildItemCreation_inner = value;
                    }
                }

            }
        }
        [ReadOnly(true)]
        public PreviewType PreviewType
        {
            // Enum forward; its setter block follows the usual lock check.
            get { return Invoke<PreviewType?>(item, nameof(PreviewType)) ?? _previewType_inner; }
            set
            {

                if (!IsReadOnly(nameof(PreviewType)))
                {
                    if (item != null)
                    {
                        Invoke(item, nameof(PreviewType), value);
                    }
                    else
                    {
                        _previewType_inner = value;
                    }
                }
            }
        }
        [ReadOnly(true)]
        public TransferCapabilities TransferCapabilities
        {
            // Last attributed property; from here on, properties are writable on a locked
            // instance.
            get { return Invoke<TransferCapabilities?>(item, nameof(TransferCapabilities)) ?? _transferCapabilities_inner; }
            set
            {
                if (!IsReadOnly(nameof(TransferCapabilities)))
                {
                    if (item != null)
                    {
                        Invoke(item, nameof(TransferCapabilities), value);
                    }
                    else
                    {
                        _transferCapabilities_inner = value;
                    }
                }
            }
        }

        /// <summary>
        /// Override flag: while true, IsReadOnly reports false for every name, so even the
        /// attributed properties accept writes.
        /// </summary>
        private bool _holdIsReadOnly = false;
        /// <summary>
        /// Internal and hidden from editor completion by EditorBrowsable, so it can be set only
        /// from this assembly, for example through SetInternal.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal bool holdIsReadOnly { get { return _holdIsReadOnly; } set { _holdIsReadOnly = value; } }
        #endregion
        #region Get/Set Props
        /// <summary>
        /// No ReadOnly attribute from here to the end of the class, so IsReadOnly returns false for
        /// these names and their setters run even on a locked instance.
        /// </summary>
        public AccessRights AccessRights
        {
            get { return Invoke<AccessRights?>(item, nameof(AccessRights)) ?? _accessRights_inner; }
            set
            {

                if (!IsReadOnly(nameof(AccessRights)))
                {
                    if (item != null)
                    {
                        Invoke(item, nameof(AccessRights), value);
                    }
                    else
                    {
                        _accessRights_inner = value;
                    }
                }
            }
        }
        public DataType DataType
        {
            // DataType forwards through Invoke<DataType?> and falls back to _dataType_inner on
            // null.
            get { return Invoke<DataType?>(item, nameof(DataType)) ?? _dataType_inner; }
            set
            {

                if (!IsReadOnly(nameof(DataType)))
                {
                    if (item != null)
                    {
                        Invoke(item, nameof(DataType), value);
                    }
                    else
                    {
                        _dataType_inner = value;
                    }
                }
            }
        }
        public int Depth
        {
            get
            {
                if (item != null)
                {
                    // Casts the untyped Invoke result to int; unlike the ?? getters, an attached
                    // item's null result is not replaced with _depth_inner.
                    return (int)Invoke(item, nameof(Depth));
                }
                else
                {
                    return _depth_inner;
                }
            }
            set
            {
                if (!IsReadOnly(nameof(Depth)))
                {
                    if (item != null)
                    {
                        Invoke(item, nameof(Depth), value);
                    }
                    else
                    {
                        _depth_inner = value;
                    }
                }
            }
        }
        public ImageFormat Format
        {
            // Format uses the ?? form, so the local value is used only while Invoke yields null.
            get { return Invoke<ImageFormat?>(item, nameof(Format)) ?? _format_inner; }
            set
            {
                if (!IsReadOnly(nameof(Format)))
                {
                    if (item != null)
                    {
                        Invoke(item, nameof(Format), value);
                    }
                    else
                    {
                        _format_inner = value;
                    }
                }

            }
        }
        public Compression Compression
        {
            // Compression forward; the value is sent as given, with no check against Format.
            get { return Invoke<Compression?>(item, nameof(Compression)) ?? _compression_inner; }
            set
            {

                if (!IsReadOnly(nameof(Compression)))
                {
                    if (item != null)
                    {
                        Invoke(item, nameof(Compression), value);
                    }
                    else
                    {
                        _compression_inner = value;
                    }
                }
            }
        }

        public MediaType MediaType
        {
            // MediaType forward with the usual single-destination write.
            get { return Invoke<MediaType?>(item, nameof(MediaType)) ?? _mediaType_inner; }
            set
            {


                if (!IsReadOnly(nameof(MediaType)))
                {
                    if (item != null)
                    {
                        Invoke(item, nameof(MediaType), value);
                    }
                    else
                    {
                        _mediaType_inner = value;
                    }
                }
            }
        }
        public Planar Planar
        {
            // Planar forward; reads fall back to _planar_inner only on a null result.
            get { return Invoke<Planar?>(item, nameof(Planar))  ?? _planar_inner; }
            set
            {
                if (!IsReadOnly(nameof(Planar)))
                {
                    if (item != null)
                    {
                        Invoke(item, nameof(Planar), value);
                    }
                    else
                    {
                        _planar_inner = value;
                    }
                }
            }
        }
        /// <summary>
        /// Single-intent counterpart of CurrentIntents but a normal forwarding property; the two
        /// hold separate values and neither setter updates the other.
        /// </summary>
        public CurrentIntent CurrentIntent
        {
            get => Invoke<CurrentIntent?>(item, "CurrentIntent") ?? currentIntent_inner; 
            set
            {
                if (!IsReadOnly(nameof(CurrentIntent)))
                {
                    if (item != null)
                    {
                        Invoke(item, "CurrentIntent", value);
                    }
                    else
                    {
                        currentIntent_inner = value;
                    }
                }
            }
        }
        /// <summary>
        /// Default ImageTypeColor is what an unattached instance reports for CurrentIntent until it
        /// is assigned.
        /// </summary>
        CurrentIntent currentIntent_inner = CurrentIntent.ImageTypeColor;
        /// <summary>
        /// Worked case on a locked instance: HorizontalResolution has no ReadOnly attribute, so
        /// IsReadOnly returns false and setting it to 300 stores 300, while the same assignment to
        /// ChannelsPerPixel is dropped.
        /// </summary>
        public int HorizontalResolution
        {
            get => Invoke<int?>(item, "HorizontalResolution") ?? horizontalResolution_inner;
            set
            {
                if (!IsReadOnly(nameof(HorizontalResolution)))
                {
                    if (item != null)
                    {
                        Invoke(item, "HorizontalResolution", value);
                    }
                    else
                    {
                        horizontalResolution_inner = value;
                    }
                }

            }
        }


        public int VerticalResolution
        {
            // Vertical resolution is stored independently; nothing keeps it equal to
            // HorizontalResolution.
            get => Invoke<int?>(item, "VerticalResolution") ?? verticalResolution_inner;
            set
            {

                if (!IsReadOnly(nameof(VerticalResolution)))
                {
                    if (item != null)
                    {
                        Invoke(item, "VerticalResolution", value);
                    }
                    else
                    {
                        verticalResolution_inner = value;
                    }
                }
            }
        }

        public int HorizontalStartPosition
        {
            // Start position and extent are stored independently; nothing here checks that start
            // plus extent stays within the size limits.
            get => Invoke<int?>(item, "HorizontalStartPosition") ?? horizontalStartPosition_inner;
            set
            {
                if (!IsReadOnly(nameof(HorizontalStartPosition)))
                {
                    if (item != null)
                    {
                        Invoke(item, "HorizontalStartPosition", value);
                    }
                    else
                    {
                        horizontalStartPosition_inner = value;
                    }
                }
            }
        }
        public int VerticalStartPosition
        {
            // Same rule as the horizontal start; on the local path the value lands in
            // verticalStartPosition_inner.
            get => Invoke<int?>(item, "VerticalStartPosition") ?? verticalStartPosition_inner;
            set
            {
                if (!IsReadOnly(nameof(VerticalStartPosition)))
                {
                    if (item != null)
                    {
                        Invoke(item, "VerticalStartPosition", value);
                    }
                    else
                    {
                        verticalStartPosition_inner = value;
                    }
                }
            }
        }
        public int HorizontalExtent
        {
            // Extent forward; no relation to MaxHorizontalSize is enforced here.
            get => Invoke<int?>(item, "HorizontalExtent") ?? horizontalExtent_inner;
            set
            {

                if (!IsReadOnly(nameof(HorizontalExtent)))
                {
                    if (item != null)
                    {
                        Invoke(item, "HorizontalExtent", value);
                    }
                    else
                    {
                        horizontalExtent_inner = value;
                    }
                }
            }
        }
        public int VerticalExtent
        {
            // Vertical extent forward with the ?? fallback.
            get => Invoke<int?>(item, "VerticalExtent") ?? verticalExtent_inner;
            set
            {
                if (!IsReadOnly(nameof(VerticalExtent)))
                {
                    if (item != null)
                    {
                        Invoke(item, "VerticalExtent", value);
                    }
                    else
                    {
                        verticalExtent_inner = value;
                    }
                }
            }
        }
        public PhotometricInterpretation PhotometricInterpretation
        {
            // Enum forward; photometricInterpretation_inner starts at the enum's zero value.
            get => Invoke<PhotometricInterpretation?>(item, "PhotometricInterpretation") ?? photometricInterpretation_inner;
            set
            {

                if (!IsReadOnly(nameof(PhotometricInterpretation)))
                {
                    if (item != null)
                    {
                        Invoke(item, "PhotometricInterpretation", value);
                    }
                    else
                    {
                        photometricInterpretation_inner = value;
                    }
                }
            }
        }

        public int Brightness
        {
            // Passed through without clamping; no range is checked here in either mode.
            get => Invoke<int?>(item, "Brightness") ?? brightness_inner;
            set
            {
                if (!IsReadOnly(nameof(Brightness)))
                {
                    if (item != null)
                    {
                        Invoke(item, "Brightness", value);
                    }
                    else
                    {
                        brightness_inner = value;
                    }
                }
            }
        }

        public int Contrast
        {
            // Contrast follows Brightness: plain int forward with no range check.
            get => Invoke<int?>(item, "Contrast") ?? contrast_inner;
            set
            {
                if (!IsReadOnly(nameof(Contrast)))
                {
                    if (item != null)
                    {
                        Invoke(item, "Contrast", value);
                    }
                    else
                    {
                        contrast_inner = value;
                    }
                }
            }
        }

        public OrientationAndRotation Orientation
        {
            // Orientation and Rotation share the OrientationAndRotation type but keep separate
            // fields and item members.
            get => Invoke<OrientationAndRotation?>(item, "Orientation") ?? orientation_inner;
            set
            {
                if (!IsReadOnly(nameof(Orientation)))
                {
                    if (item != null)
                    {
                        Invoke(item, "Orientation", value);
                    }
                    else
                    {
                        orientation_inner = value;
                    }
                }
            }
        }

        public OrientationAndRotation Rotation
        {
            // Separate value from Orientation; assigning one leaves the other unchanged.
            get => Invoke<OrientationAndRotation?>(item, "Rotation") ?? rotation_inner;
            set
            {

                if (!IsReadOnly(nameof(Rotation)))
                {
                    if (item != null)
                    {
                        Invoke(item, "Rotation", value);
                    }
                    else
                    {
                        rotation_inner = value;
                    }
                }
            }
        }
        public int Threshold
        {
            // Threshold forward; the value is not tied to PhotometricInterpretation or DataType
            // here.
            get => Invoke<int?>(item, "Threshold") ?? threshold_inner;
            set
            {
                if (!IsReadOnly(nameof(Threshold)))
                {
                    if (item != null)
                    {
                        Invoke(item, "Threshold", value);
                    }
                    else
                    {
                        threshold_inner = value;
                    }
                }
            }
        }
        public int DeskewX
        {
            // DeskewX uses the explicit-test getter while DeskewY below uses the ?? form, so with
            // an item attached a null DeskewX result is not replaced but a null DeskewY result
            // falls back to deskewY_inner.
            get
            {
                if (item != null)
                {
                    return (int)Invoke(item, nameof(DeskewX));
                }
                else
                {
                    return deskewX_inner;
                }
            }
            set
            {
                if (!IsReadOnly(nameof(DeskewX)))
                {
                    if (item != null)
                    {
                        Invoke(item, nameof(DeskewX), value);
                    }
                    else
                    {
                        deskewX_inner = value;
                    }
                }
            }
        }
        public int DeskewY
        {
            get => Invoke<int?>(item, "DeskewY") ?? deskewY_inner;
            set
            {

                if (!IsReadOnly(nameof(DeskewY)))
                {
                    if (item != null)
                    {
                        Invoke(item, "DeskewY", value);
                    }
                    else
                    {
                        deskewY_inner = value;
                    }
                }
            }
        }
        public SegmentationFilter Segmentation
        {
            // Segmentation's backing field uses a different name from the property; IsReadOnly
            // works from the nameof string, so only the property name matters.
            get => Invoke<SegmentationFilter?>(item, "Segmentation") ?? segmentation_inner; 
            set
            {
                if (!IsReadOnly(nameof(Segmentation)))
                {
                    if (item != null)
                    {
                        Invoke(item, "Segmentation", value);
                    }
                    else
                    {
                        segmentation_inner = value;
                    }
                }
            }
        }
        public DocumentHandlingSelect DocumentHandlingSelect
        {
            // Same naming mismatch as Segmentation: the property reads and writes
            // documentHandling_inner.
            get => Invoke<DocumentHandlingSelect?>(item, "DocumentHandlingSelect") ?? documentHandling_inner; 
            set
            {

                if (!IsReadOnly(nameof(DocumentHandlingSelect)))
                {
                    if (item != null)
                    {
                        Invoke(item, "DocumentHandlingSelect", value);
                    }
                    else
                    {
                        documentHandling_inner = value;
                    }
                }
            }
        }
        public int Pages
        {
            // Pages uses the explicit-test getter with a cast to int; pages_inner is read only
            // when item is null.
            get
            {
                if (item != null)
                {
                    return (int)Invoke(item, nameof(Pages));
                }
                else
                {
                    return pages_inner;
                }
            }
            set
            {
                if (!IsReadOnly(nameof(Pages)))
                {
                    if (item != null)
                    {
                        Invoke(item, nameof(Pages), value);
                    }
                    else
                    {
                        pages_inner = value;
                    }
                }
            }
        }

        public PageSize PageSize
        {
            // Falls back to pageSize_inner, which starts at Letter rather than zero.
            get => Invoke<PageSize?>(item, "PageSize") ?? pageSize_inner;
            set
            {
                if (!IsReadOnly(nameof(PageSize)))
                {
                    if (item != null)
                    {
                        Invoke(item, "PageSize", value);
                    }
                    else
                    {
                        pageSize_inner = value;
                    }
                }
            }
        }
        public FilmScanMode FilmScanMode
        {
            // Casts the item's untyped result straight to FilmScanMode; Lamp and AutoDeskew below
            // use the same explicit pattern.
            get
            {
                if (item != null)
                {
                    return (FilmScanMode)Invoke(item, nameof(FilmScanMode));
                }
                else
                {
                    return filmScanMode_inner;
                }
            }
            set
            {
                if (!IsReadOnly(nameof(FilmScanMode)))
                {
                    if (item != null)
                    {
                        Invoke(item, nameof(FilmScanMode), value);
                    }
                    else
                    {
                        filmScanMode_inner = value;
                    }
                }
            }
        }
        public Lamp Lamp
        {
            get
            {
                if (item != null)
                {
                    // Same cast-on-item, field-otherwise getter as FilmScanMode.
                    return (Lamp)Invoke(item, nameof(Lamp));
                }
                else
                {
                    return lamp_inner;
                }
            }
            set
            {
                if (!IsReadOnly(nameof(Lamp)))
                {
                    if (item != null)
                    {
                        Invoke(item, nameof(Lamp), value);
                    }
                    else
                    {
                        lamp_inner = value;
                    }
                }
            }
        }
        public int AutoOff
        {
            get
            {
                if (item != null)
                {
                    // AutoOff is an int read with the explicit test; the setter is not lockable,
                    // as it has no attribute.
                    return (int)Invoke(item, nameof(AutoOff));
                }
                else
                {
                    return autoOff_inner;
                }
            }
            set
            {
                if (!IsReadOnly(nameof(AutoOff)))
                {
                    if (item != null)
                    {
                        Invoke(item, nameof(AutoOff), value);
                    }
                    else
                    {
                        autoOff_inner = value;
                    }
                }
            }
        }
        public AutoDeskew AutoDeskew
        {
            get
            {
                if (item != null)
                {
                    // Casts the item result to AutoDeskew; no fallback to autoDeskew_inner on that
                    // path.
                    return (AutoDeskew)Invoke(item, nameof(AutoDeskew));
                }
                else
                {
                    return autoDeskew_inner;
                }
            }
            set
            {
                if (!IsReadOnly(nameof(AutoDeskew)))
                {
                    if (item != null)
                    {
                        Invoke(item, nameof(AutoDeskew), value);
                    }
                    else
                    {
                        autoDeskew_inner = value;
                    }
                }
            }
        }
        public int HorizontalScaling
        {
            get
            {
                if (item != null)
                {
                    // Scaling values use the explicit-test getter with an int cast.
                    return (int)Invoke(item, nameof(HorizontalScaling));
                }
                else
                {
                    return horizontalScaling_inner;
                }
            }
            set
            {
                if (!IsReadOnly(nameof(HorizontalScaling)))
                {
                    if (item != null)
                    {
                        Invoke(item, nameof(HorizontalScaling), value);
                    }
                    else
                    {
                        horizontalScaling_inner = value;
                    }
                }
            }
        }
        public int VerticalScaling
        {
            get
            {
                if (item != null)
                {
                    // Vertical counterpart with its own field, independent of HorizontalScaling.
                    return (int)Invoke(item, nameof(VerticalScaling));
                }
                else
                {
                    return verticalScaling_inner;
                }
            }
            set
            {
                if (!IsReadOnly(nameof(VerticalScaling)))
                {
                    if (item != null)
                    {
                        Invoke(item, nameof(VerticalScaling), value);
                    }
                    else
                    {
                        verticalScaling_inner = value;
                    }
                }
            }
        }
        public string FilmNodeName
        {
            // Last forwarding property and back to the ?? form, so a null string from the item
            // falls back to filmNodeName_inner.
            get => Invoke<string?>(item, "FilmNodeName") ?? filmNodeName_inner;
            set
            {
                if (!IsReadOnly(nameof(FilmNodeName)))
                {
                    if (item != null)
                    {
                        Invoke(item, "FilmNodeName", value);
                    }
                    else
                    {
                        filmNodeName_inner = value;
                    }
                }
            }
        }
        #endregion


        /// <summary>
        /// Decides whether a setter drops its assignment. It returns true only when the override is
        /// off, the instance is locked, and the named public property carries a ReadOnlyAttribute
        /// whose IsReadOnly is true. Example: locked, no override, name ItemName gives true and the
        /// write is blocked; name Brightness finds no attribute and is allowed.
        /// </summary>
        private bool IsReadOnly(string? propertyName)
        {
            // Override checked first, so SetInternal(true) unlocks everything without touching
            // _isReadOnly.
            if (holdIsReadOnly) { return false; }
            // An unlocked instance returns here and never needs the reflection lookup below.
            if (!_isReadOnly)
            {
                return false;
            }
            // A null or empty name cannot be looked up, so it counts as writable.
            if (!string.IsNullOrEmpty(propertyName))
            {
                // GetType gives the runtime type, and GetProperty with only a name searches public
                // members; a name with no matching public property yields null and reaches the
                // final return false.
                var prop = GetType().GetProperty(propertyName);
                if (prop != null)
                {
                    // Looks for ReadOnlyAttribute on the property; every property in the first
                    // region declares one with true.
                    var attrs = prop.GetCustomAttributes(typeof(ReadOnlyAttribute), false);
                    if (attrs != null && attrs.Length > 0)
                    {
                        // Only the first attribute found is used and its IsReadOnly flag decides,
                        // so [ReadOnly(false)] would leave a property writable even on a locked
                        // instance.
                        return (attrs[0] as ReadOnlyAttribute)!.IsReadOnly;
                    }
                }
            }
            // No name, no property or no attribute all end here as writable.
            return false;
        }

        /// <summary>
        /// Public construction produces an unlocked instance in which every property, attributed or
        /// not, accepts writes.
        /// </summary>
        public ImageSettings()
        {
            var pass = CodeFlowControl;
            _isReadOnly = false;
        }

        /// <summary>
        /// Lets code in this assembly create a locked instance; with true, the attributed
        /// properties reject writes until SetInternal(true) is called.
        /// </summary>
        internal ImageSettings(bool isReadOnly)
        {
            var pass = CodeFlowControl;
            _isReadOnly = isReadOnly;
        }

        /// <summary>
        /// WIAValues.SetInternalValue: while true, internal updates write every property.
        /// </summary>
        internal void SetInternal(bool value)
        {
            // Only the override changes; _isReadOnly keeps the value chosen at construction, so
            // SetInternal(false) restores the original lock state.
            holdIsReadOnly = value;
        }




    }
}
