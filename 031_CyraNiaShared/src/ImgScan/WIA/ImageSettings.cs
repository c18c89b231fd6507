/*
 * Holds the scan settings for one image item, either in its own private fields or forwarded to a
 * device item object. Every property takes the same path: when m_Item is set, the getter reads and
 * the setter writes through WiaPropHelper, keyed by the property's own name. Otherwise the getter
 * and setter use the private field behind the property. Each setter first asks TestForReadOnly,
 * which allows the write when m_InternalChange is on or the instance is not read-only, and
 * otherwise blocks it only for properties marked ReadOnly(true). A blocked write is dropped
 * without an exception or any other signal.
 */
using System.Collections.Generic;

namespace CyraNia.Shared.ImgScan.WIA
{
	/// <summary>
	/// Both constructors are internal, so code outside this assembly gets instances that are
	/// already built. m_Item is fixed at construction. The read-only choice is also set at
	/// construction, but SetDesignMode can change it later.
	/// </summary>
	public class ImageSettings
	{
		/// <summary>
		/// Device item passed to the two-argument constructor. When it is non-null it replaces the
		/// backing fields below as the place every property reads from and writes to. No code in
		/// this class changes it after construction. Because it is typed as object, every access
		/// goes through WiaPropHelper by property name.
		/// </summary>
		private object m_Item;

		/// <summary>
		/// Value an unbound instance reports for CurrentIntent until that property is assigned:
		/// ImageTypeColor rather than the enum's zero value.
		/// </summary>
		private CurrentIntent m_CurrentIntent = CurrentIntent.ImageTypeColor;

		/// <summary>
		/// An unbound instance reports Letter for PageSize until a value is assigned; most other
		/// fields start at zero.
		/// </summary>
		private PageSize m_PageSize = PageSize.Letter;

		/// <summary>
		/// The fields from here to m_VerticalScaling back the writable settings further down. They
		/// start at zero or the type's default value, and they are read or written only while
		/// m_Item is null.
		/// </summary>
		private DataType m_DataType;

		private int m_nDepth;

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

		private DocumentHandlingSelect m_DocumentHandlingSelect;

		private int m_Pages;

		private FilmScanMode m_FilmScanMode;

		private Lamp m_Lamp;

		private int m_AutoOff;

		private AutoDeskew m_AutoDeskew;

		private int m_HorizontalScaling;

		private int m_VerticalScaling;

		/// <summary>
		/// Starts as an empty string, so an unbound FilmNodeName returns empty text rather than
		/// null until a caller assigns one.
		/// </summary>
		private string m_FilmNodeName = string.Empty;

		/// <summary>
		/// Flag behind m_InternalChange. While it is true, TestForReadOnly allows every write,
		/// whatever the read-only state or the attributes say.
		/// </summary>
		private bool m_bCountingInternalChanges;

		/// <summary>
		/// Both constructors assign this field from their readOnly argument, so the true
		/// initializer never outlasts construction. When the field is true, setters of properties
		/// marked ReadOnly(true) drop their writes.
		/// </summary>
		private bool m_bReadOnly = true;

		/// <summary>
		/// The fields from here to m_AccessRights back the properties in the read-only region and
		/// AccessRights. The string fields start empty, so their unbound getters do not return null
		/// by default.
		/// </summary>
		private string m_szItemName = string.Empty;

		private string m_szItemFullName = string.Empty;

		/// <summary>
		/// Typed ushort to match ItemTime. When bound, the getter unboxes the helper's result with
		/// a ushort cast, which throws InvalidCastException unless the boxed value is exactly a
		/// ushort.
		/// </summary>
		private ushort m_nItemTime;

		private WiaItemFlag m_ItemFlags;

		private string m_szPreferredFormat = string.Empty;

		private int m_nChannelsPerPixel;

		private int m_nBitsPerChannel;

		private int m_nPixelsPerLine;

		private int m_nBytesPerLine;

		private int m_nNumberOfLines;

		private int m_nGammaCurves;

		private int m_nItemSize;

		private int m_nColorProfile;

		private int m_nMinBufferSize;

		private int m_nBufferSize;

		private int m_nRegionType;

		private string m_szIcmProfileName = string.Empty;

		private int m_nAppColorMapping;

		private string m_szStreamCompatibilityID = string.Empty;

		private string m_szFilenameExtension = string.Empty;

		private SuppressPropertyPage m_SuppressPropertyPage;

		private string m_szItemCategory = string.Empty;

		private int m_nUploadItemSize;

		private int m_nItemsStored;

		/// <summary>
		/// Also ushort; the same exact-type unboxing rule applies to RawBitsPerChannel when an item
		/// is bound.
		/// </summary>
		private ushort m_RawBitsPerChannel;

		/// <summary>
		/// Starts null. Unlike the other fields it is written even when an item is bound, because
		/// the CurrentIntents getter reads only this field.
		/// </summary>
		private List<CurrentIntent> m_CurrentIntents;

		private int m_nInvert;

		private Mirror m_Mirror;

		private int m_WarmUpTime;

		/// <summary>
		/// No code here keeps the min and max size fields ordered; an unbound instance stores
		/// whatever each setter receives.
		/// </summary>
		private int m_nMaxHorizontalSize;

		private int m_nMaxVerticalSize;

		private int m_nMinHorizontalSize;

		private int m_nMinVerticalSize;

		private HorizontalRegistration m_SheetFeederRegistration;

		private int m_nHorizontalOpticalResolution;

		private int m_nVerticalOpticalResolution;

		private int m_nPageWidth;

		private int m_nPageHeight;

		private Preview m_Preview;

		private ShowPreviewControl m_ShowPreviewControl;

		private int m_nSupportsChildItemCreation;

		private PreviewType m_PreviewType;

		private TransferCapabilities m_TransferCapabilities;

		private AccessRights m_AccessRights;

		#region Read only properties

		/// <summary>
		/// ReadOnly(true) works both as a designer hint and as the switch that TestForReadOnly
		/// reads by reflection. Removing it makes this setter writable on a read-only instance.
		/// </summary>
		[System.ComponentModel.ReadOnly(true)]
		public string ItemName
		{
			// When bound, the key sent to the helper comes from nameof, so renaming the property
			// also renames the key requested from the item. Properties of plain types like this
			// one pass null as the third argument.
			get
			{
				// The item check comes first, so a bound instance never consults m_szItemName;
				// that field keeps its empty initial value.
				if (m_Item != null)
				{
					// A string cast lets a null result pass through as null; any other non-string
					// object throws InvalidCastException.
					return (string)WiaPropHelper.GetProperty(m_Item, nameof(ItemName), null);
				}
				return m_szItemName;
			}
			set
			{
				// A false result means the write is allowed. On a read-only instance outside an
				// internal change, this property's attribute makes the whole setter a no-op.
				if (!TestForReadOnly(nameof(ItemName)))
				{
					if (m_Item != null)
					{
						// Only the item receives the value; the backing field is not updated to
						// mirror it.
						WiaPropHelper.SetProperty(m_Item, nameof(ItemName), value);
					}
					else
					{
						m_szItemName = value;
					}
				}
			}
		}

		[System.ComponentModel.ReadOnly(true)]
		public string FullItemName
		{
			// Same read path as ItemName, under the key "FullItemName".
			get
			{
				if (m_Item != null)
				{
					return (string)WiaPropHelper.GetProperty(m_Item, nameof(FullItemName), null);
				}
				return m_szItemFullName;
			}
			set
			{
				// Blocked on read-only instances like the other ReadOnly(true) setters. When the
				// instance is writable, the name is stored with no format check.
				if (!TestForReadOnly(nameof(FullItemName)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(FullItemName), value);
					}
					else
					{
						m_szItemFullName = value;
					}
				}
			}
		}

		[System.ComponentModel.ReadOnly(true)]
		public ushort ItemTime
		{
			get
			{
				if (m_Item != null)
				{
					// Unboxes to ushort; a null result from the helper would throw
					// NullReferenceException here rather than return zero.
					return (ushort)WiaPropHelper.GetProperty(m_Item, nameof(ItemTime), null);
				}
				return m_nItemTime;
			}
			set
			{
				if (!TestForReadOnly(nameof(ItemTime)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(ItemTime), value);
					}
					else
					{
						m_nItemTime = value;
					}
				}
			}
		}

		[System.ComponentModel.ReadOnly(true)]
		public WiaItemFlag ItemFlags
		{
			get
			{
				if (m_Item != null)
				{
					// Properties with their own value type, such as WiaItemFlag, Mirror or
					// PageSize, pass that type as the third argument, while int and string
					// properties pass null.
					return (WiaItemFlag)WiaPropHelper.GetProperty(m_Item, nameof(ItemFlags), typeof(WiaItemFlag));
				}
				return m_ItemFlags;
			}
			set
			{
				if (!TestForReadOnly(nameof(ItemFlags)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(ItemFlags), value);
					}
					else
					{
						m_ItemFlags = value;
					}
				}
			}
		}

		[System.ComponentModel.ReadOnly(true)]
		public string PreferredFormat
		{
			get
			{
				if (m_Item != null)
				{
					// Returns whatever string the item reports; no conversion is applied to it.
					return (string)WiaPropHelper.GetProperty(m_Item, nameof(PreferredFormat), null);
				}
				return m_szPreferredFormat;
			}
			set
			{
				if (!TestForReadOnly(nameof(PreferredFormat)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(PreferredFormat), value);
					}
					else
					{
						m_szPreferredFormat = value;
					}
				}
			}
		}

		[System.ComponentModel.ReadOnly(true)]
		public int ChannelsPerPixel
		{
			get
			{
				if (m_Item != null)
				{
					// The int unboxing needs a boxed Int32. A null result, or a value boxed as
					// another integer type, throws at this cast.
					return (int)WiaPropHelper.GetProperty(m_Item, nameof(ChannelsPerPixel), null);
				}
				return m_nChannelsPerPixel;
			}
			set
			{
				if (!TestForReadOnly(nameof(ChannelsPerPixel)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(ChannelsPerPixel), value);
					}
					else
					{
						m_nChannelsPerPixel = value;
					}
				}
			}
		}

		[System.ComponentModel.ReadOnly(true)]
		public int BitsPerChannel
		{
			get
			{
				if (m_Item != null)
				{
					// When bound, this value is read fresh from the item on every access; nothing
					// is cached between calls.
					return (int)WiaPropHelper.GetProperty(m_Item, nameof(BitsPerChannel), null);
				}
				return m_nBitsPerChannel;
			}
			set
			{
				if (!TestForReadOnly(nameof(BitsPerChannel)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(BitsPerChannel), value);
					}
					else
					{
						m_nBitsPerChannel = value;
					}
				}
			}
		}

		[System.ComponentModel.ReadOnly(true)]
		public int PixelsPerLine
		{
			get
			{
				if (m_Item != null)
				{
					// PixelsPerLine and BytesPerLine are independent here. For example, an unbound
					// instance can hold 100 pixels and 50 bytes per line, because no setter
					// derives one from the other.
					return (int)WiaPropHelper.GetProperty(m_Item, nameof(PixelsPerLine), null);
				}
				return m_nPixelsPerLine;
			}
			set
			{
				if (!TestForReadOnly(nameof(PixelsPerLine)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(PixelsPerLine), value);
					}
					else
					{
						m_nPixelsPerLine = value;
					}
				}
			}
		}

		[System.ComponentModel.ReadOnly(true)]
		public int BytesPerLine
		{
			get
			{
				if (m_Item != null)
				{
					return (int)WiaPropHelper.GetProperty(m_Item, nameof(BytesPerLine), null);
				}
				return m_nBytesPerLine;
			}
			set
			{
				// Like every setter, this one calls TestForReadOnly on each assignment, which
				// includes a reflection lookup whenever the instance is read-only.
				if (!TestForReadOnly(nameof(BytesPerLine)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(BytesPerLine), value);
					}
					else
					{
						m_nBytesPerLine = value;
					}
				}
			}
		}

		[System.ComponentModel.ReadOnly(true)]
		public int NumberOfLines
		{
			get
			{
				if (m_Item != null)
				{
					// Number of lines comes straight from the item when bound; there is no
					// fallback to m_nNumberOfLines if the read fails.
					return (int)WiaPropHelper.GetProperty(m_Item, nameof(NumberOfLines), null);
				}
				return m_nNumberOfLines;
			}
			set
			{
				if (!TestForReadOnly(nameof(NumberOfLines)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(NumberOfLines), value);
					}
					else
					{
						m_nNumberOfLines = value;
					}
				}
			}
		}

		[System.ComponentModel.ReadOnly(true)]
		public int GammaCurves
		{
			get
			{
				if (m_Item != null)
				{
					// Passes null as the type argument, like the other int properties, and casts
					// the result directly to int.
					return (int)WiaPropHelper.GetProperty(m_Item, nameof(GammaCurves), null);
				}
				return m_nGammaCurves;
			}
			set
			{
				if (!TestForReadOnly(nameof(GammaCurves)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(GammaCurves), value);
					}
					else
					{
						m_nGammaCurves = value;
					}
				}
			}
		}

		[System.ComponentModel.ReadOnly(true)]
		public int ItemSize
		{
			get
			{
				if (m_Item != null)
				{
					// ItemSize is not computed from the line and byte counts; it is read or stored
					// as a separate value.
					return (int)WiaPropHelper.GetProperty(m_Item, nameof(ItemSize), null);
				}
				return m_nItemSize;
			}
			set
			{
				if (!TestForReadOnly(nameof(ItemSize)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(ItemSize), value);
					}
					else
					{
						m_nItemSize = value;
					}
				}
			}
		}

		[System.ComponentModel.ReadOnly(true)]
		public int ColorProfile
		{
			get
			{
				if (m_Item != null)
				{
					return (int)WiaPropHelper.GetProperty(m_Item, nameof(ColorProfile), null);
				}
				return m_nColorProfile;
			}
			set
			{
				if (!TestForReadOnly(nameof(ColorProfile)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(ColorProfile), value);
					}
					else
					{
						m_nColorProfile = value;
					}
				}
			}
		}

		[System.ComponentModel.ReadOnly(true)]
		public int MinBufferSize
		{
			get
			{
				if (m_Item != null)
				{
					// MinBufferSize and BufferSize are not checked against each other; an unbound
					// instance accepts a BufferSize smaller than MinBufferSize.
					return (int)WiaPropHelper.GetProperty(m_Item, nameof(MinBufferSize), null);
				}
				return m_nMinBufferSize;
			}
			set
			{
				if (!TestForReadOnly(nameof(MinBufferSize)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(MinBufferSize), value);
					}
					else
					{
						m_nMinBufferSize = value;
					}
				}
			}
		}

		[System.ComponentModel.ReadOnly(true)]
		public int BufferSize
		{
			get
			{
				if (m_Item != null)
				{
					return (int)WiaPropHelper.GetProperty(m_Item, nameof(BufferSize), null);
				}
				return m_nBufferSize;
			}
			set
			{
				if (!TestForReadOnly(nameof(BufferSize)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(BufferSize), value);
					}
					else
					{
						m_nBufferSize = value;
					}
				}
			}
		}

		[System.ComponentModel.ReadOnly(true)]
		public int RegionType
		{
			get
			{
				if (m_Item != null)
				{
					// Read as a plain int; no enum type is passed for RegionType.
					return (int)WiaPropHelper.GetProperty(m_Item, nameof(RegionType), null);
				}
				return m_nRegionType;
			}
			set
			{
				if (!TestForReadOnly(nameof(RegionType)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(RegionType), value);
					}
					else
					{
						m_nRegionType = value;
					}
				}
			}
		}

		[System.ComponentModel.ReadOnly(true)]
		public string IcmProfileName
		{
			get
			{
				if (m_Item != null)
				{
					// A null string from the item is returned as null, unlike the unbound default,
					// which is an empty string.
					return (string)WiaPropHelper.GetProperty(m_Item, nameof(IcmProfileName), null);
				}
				return m_szIcmProfileName;
			}
			set
			{
				if (!TestForReadOnly(nameof(IcmProfileName)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(IcmProfileName), value);
					}
					else
					{
						m_szIcmProfileName = value;
					}
				}
			}
		}

		[System.ComponentModel.ReadOnly(true)]
		public int AppColorMapping
		{
			get
			{
				if (m_Item != null)
				{
					return (int)WiaPropHelper.GetProperty(m_Item, nameof(AppColorMapping), null);
				}
				return m_nAppColorMapping;
			}
			set
			{
				if (!TestForReadOnly(nameof(AppColorMapping)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(AppColorMapping), value);
					}
					else
					{
						m_nAppColorMapping = value;
					}
				}
			}
		}

		[System.ComponentModel.ReadOnly(true)]
		public string StreamCompatibilityID
		{
			get
			{
				if (m_Item != null)
				{
					// Same pass-through string read as the other text properties, under the key
					// "StreamCompatibilityID".
					return (string)WiaPropHelper.GetProperty(m_Item, nameof(StreamCompatibilityID), null);
				}
				return m_szStreamCompatibilityID;
			}
			set
			{
				if (!TestForReadOnly(nameof(StreamCompatibilityID)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(StreamCompatibilityID), value);
					}
					else
					{
						m_szStreamCompatibilityID = value;
					}
				}
			}
		}

		[System.ComponentModel.ReadOnly(true)]
		public string FilenameExtension
		{
			get
			{
				if (m_Item != null)
				{
					return (string)WiaPropHelper.GetProperty(m_Item, nameof(FilenameExtension), null);
				}
				return m_szFilenameExtension;
			}
			set
			{
				// On a writable instance an unbound set stores the text exactly as given,
				// including null.
				if (!TestForReadOnly(nameof(FilenameExtension)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(FilenameExtension), value);
					}
					else
					{
						m_szFilenameExtension = value;
					}
				}
			}
		}

		[System.ComponentModel.ReadOnly(true)]
		public SuppressPropertyPage SuppressPropertyPage
		{
			get
			{
				if (m_Item != null)
				{
					// Passes typeof(SuppressPropertyPage) so the helper knows the expected type,
					// then casts the result to that type.
					return (SuppressPropertyPage)WiaPropHelper.GetProperty(m_Item, nameof(SuppressPropertyPage), typeof(SuppressPropertyPage));
				}
				return m_SuppressPropertyPage;
			}
			set
			{
				if (!TestForReadOnly(nameof(SuppressPropertyPage)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(SuppressPropertyPage), value);
					}
					else
					{
						m_SuppressPropertyPage = value;
					}
				}
			}
		}

		[System.ComponentModel.ReadOnly(true)]
		public string ItemCategory
		{
			get
			{
				if (m_Item != null)
				{
					// String read with no null-to-empty conversion, so a bound getter can return
					// null here.
					return (string)WiaPropHelper.GetProperty(m_Item, nameof(ItemCategory), null);
				}
				return m_szItemCategory;
			}
			set
			{
				if (!TestForReadOnly(nameof(ItemCategory)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(ItemCategory), value);
					}
					else
					{
						m_szItemCategory = value;
					}
				}
			}
		}

		[System.ComponentModel.ReadOnly(true)]
		public int UploadItemSize
		{
			get
			{
				if (m_Item != null)
				{
					return (int)WiaPropHelper.GetProperty(m_Item, nameof(UploadItemSize), null);
				}
				return m_nUploadItemSize;
			}
			set
			{
				if (!TestForReadOnly(nameof(UploadItemSize)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(UploadItemSize), value);
					}
					else
					{
						m_nUploadItemSize = value;
					}
				}
			}
		}

		[System.ComponentModel.ReadOnly(true)]
		public int ItemsStored
		{
			get
			{
				if (m_Item != null)
				{
					// Read-only on a read-only instance, so an unbound count can only change
					// through m_InternalChange or while the instance is writable.
					return (int)WiaPropHelper.GetProperty(m_Item, nameof(ItemsStored), null);
				}
				return m_nItemsStored;
			}
			set
			{
				if (!TestForReadOnly(nameof(ItemsStored)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(ItemsStored), value);
					}
					else
					{
						m_nItemsStored = value;
					}
				}
			}
		}

		[System.ComponentModel.ReadOnly(true)]
		public ushort RawBitsPerChannel
		{
			get
			{
				if (m_Item != null)
				{
					// Second ushort property; the boxed-ushort rule described at m_nItemTime also
					// holds here.
					return (ushort)WiaPropHelper.GetProperty(m_Item, nameof(RawBitsPerChannel), null);
				}
				return m_RawBitsPerChannel;
			}
			set
			{
				if (!TestForReadOnly(nameof(RawBitsPerChannel)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(RawBitsPerChannel), value);
					}
					else
					{
						m_RawBitsPerChannel = value;
					}
				}
			}
		}

		[System.ComponentModel.ReadOnly(true)]
		public List<CurrentIntent> CurrentIntents
		{
			// Unlike every other property, this getter never asks the item. It returns the last
			// list assigned, or null before any assignment, even when an item is bound.
			get
			{
				return m_CurrentIntents;
			}
			set
			{
				if (!TestForReadOnly(nameof(CurrentIntents)))
				{
					if (m_Item != null)
					{
						// The item receives the new list first, and then the local field is
						// updated as well.
						WiaPropHelper.SetProperty(m_Item, nameof(CurrentIntents), value);
					}
					// Stored after the item write even when an item is bound; this keeps the
					// getter in step with the last value set. The list reference itself is kept,
					// so if a caller later changes that list, the getter shows the change.
					m_CurrentIntents = value;
				}
			}
		}

		[System.ComponentModel.ReadOnly(true)]
		public int Invert
		{
			get
			{
				if (m_Item != null)
				{
					// Invert is treated as a plain int here, not as an enum or bool.
					return (int)WiaPropHelper.GetProperty(m_Item, nameof(Invert), null);
				}
				return m_nInvert;
			}
			set
			{
				if (!TestForReadOnly(nameof(Invert)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(Invert), value);
					}
					else
					{
						m_nInvert = value;
					}
				}
			}
		}

		[System.ComponentModel.ReadOnly(true)]
		public Mirror Mirror
		{
			get
			{
				if (m_Item != null)
				{
					// Passes typeof(Mirror) and casts the result back to Mirror.
					return (Mirror)WiaPropHelper.GetProperty(m_Item, nameof(Mirror), typeof(Mirror));
				}
				return m_Mirror;
			}
			set
			{
				if (!TestForReadOnly(nameof(Mirror)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(Mirror), value);
					}
					else
					{
						m_Mirror = value;
					}
				}
			}
		}

		[System.ComponentModel.ReadOnly(true)]
		public int WarmUpTime
		{
			get
			{
				if (m_Item != null)
				{
					// Read like every other int; the number is passed through without a unit
					// conversion.
					return (int)WiaPropHelper.GetProperty(m_Item, nameof(WarmUpTime), null);
				}
				return m_WarmUpTime;
			}
			set
			{
				if (!TestForReadOnly(nameof(WarmUpTime)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(WarmUpTime), value);
					}
					else
					{
						m_WarmUpTime = value;
					}
				}
			}
		}

		[System.ComponentModel.ReadOnly(true)]
		public int MaxHorizontalSize
		{
			get
			{
				if (m_Item != null)
				{
					// When bound, the limit is whatever the item reports at the time of each read.
					return (int)WiaPropHelper.GetProperty(m_Item, nameof(MaxHorizontalSize), null);
				}
				return m_nMaxHorizontalSize;
			}
			set
			{
				if (!TestForReadOnly(nameof(MaxHorizontalSize)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(MaxHorizontalSize), value);
					}
					else
					{
						m_nMaxHorizontalSize = value;
					}
				}
			}
		}

		[System.ComponentModel.ReadOnly(true)]
		public int MaxVerticalSize
		{
			get
			{
				if (m_Item != null)
				{
					return (int)WiaPropHelper.GetProperty(m_Item, nameof(MaxVerticalSize), null);
				}
				return m_nMaxVerticalSize;
			}
			set
			{
				if (!TestForReadOnly(nameof(MaxVerticalSize)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(MaxVerticalSize), value);
					}
					else
					{
						m_nMaxVerticalSize = value;
					}
				}
			}
		}

		[System.ComponentModel.ReadOnly(true)]
		public int MinHorizontalSize
		{
			get
			{
				if (m_Item != null)
				{
					// Min and max sizes are separate properties, and nothing makes a setter
					// respect the other bound.
					return (int)WiaPropHelper.GetProperty(m_Item, nameof(MinHorizontalSize), null);
				}
				return m_nMinHorizontalSize;
			}
			set
			{
				if (!TestForReadOnly(nameof(MinHorizontalSize)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(MinHorizontalSize), value);
					}
					else
					{
						m_nMinHorizontalSize = value;
					}
				}
			}
		}

		[System.ComponentModel.ReadOnly(true)]
		public int MinVerticalSize
		{
			get
			{
				if (m_Item != null)
				{
					return (int)WiaPropHelper.GetProperty(m_Item, nameof(MinVerticalSize), null);
				}
				return m_nMinVerticalSize;
			}
			set
			{
				if (!TestForReadOnly(nameof(MinVerticalSize)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(MinVerticalSize), value);
					}
					else
					{
						m_nMinVerticalSize = value;
					}
				}
			}
		}

		[System.ComponentModel.ReadOnly(true)]
		public HorizontalRegistration SheetFeederRegistration
		{
			get
			{
				if (m_Item != null)
				{
					// The key is "SheetFeederRegistration" while the value type is
					// HorizontalRegistration; the helper receives the type, not the property name,
					// as its third argument.
					return (HorizontalRegistration)WiaPropHelper.GetProperty(m_Item, nameof(SheetFeederRegistration), typeof(HorizontalRegistration));
				}
				return m_SheetFeederRegistration;
			}
			set
			{
				if (!TestForReadOnly(nameof(SheetFeederRegistration)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(SheetFeederRegistration), value);
					}
					else
					{
						m_SheetFeederRegistration = value;
					}
				}
			}
		}

		[System.ComponentModel.ReadOnly(true)]
		public int HorizontalOpticalResolution
		{
			get
			{
				if (m_Item != null)
				{
					// Optical resolution is kept apart from HorizontalResolution; neither setter
					// changes the other.
					return (int)WiaPropHelper.GetProperty(m_Item, nameof(HorizontalOpticalResolution), null);
				}
				return m_nHorizontalOpticalResolution;
			}
			set
			{
				if (!TestForReadOnly(nameof(HorizontalOpticalResolution)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(HorizontalOpticalResolution), value);
					}
					else
					{
						m_nHorizontalOpticalResolution = value;
					}
				}
			}
		}

		[System.ComponentModel.ReadOnly(true)]
		public int VerticalOpticalResolution
		{
			get
			{
				if (m_Item != null)
				{
					return (int)WiaPropHelper.GetProperty(m_Item, nameof(VerticalOpticalResolution), null);
				}
				return m_nVerticalOpticalResolution;
			}
			set
			{
				if (!TestForReadOnly(nameof(VerticalOpticalResolution)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(VerticalOpticalResolution), value);
					}
					else
					{
						m_nVerticalOpticalResolution = value;
					}
				}
			}
		}

		[System.ComponentModel.ReadOnly(true)]
		public int PageWidth
		{
			get
			{
				if (m_Item != null)
				{
					// PageWidth and PageHeight are not derived from PageSize. Setting PageSize on
					// an unbound instance leaves both fields as they were.
					return (int)WiaPropHelper.GetProperty(m_Item, nameof(PageWidth), null);
				}
				return m_nPageWidth;
			}
			set
			{
				if (!TestForReadOnly(nameof(PageWidth)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(PageWidth), value);
					}
					else
					{
						m_nPageWidth = value;
					}
				}
			}
		}

		[System.ComponentModel.ReadOnly(true)]
		public int PageHeight
		{
			get
			{
				if (m_Item != null)
				{
					return (int)WiaPropHelper.GetProperty(m_Item, nameof(PageHeight), null);
				}
				return m_nPageHeight;
			}
			set
			{
				if (!TestForReadOnly(nameof(PageHeight)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(PageHeight), value);
					}
					else
					{
						m_nPageHeight = value;
					}
				}
			}
		}

		[System.ComponentModel.ReadOnly(true)]
		public Preview Preview
		{
			get
			{
				if (m_Item != null)
				{
					// Passes typeof(Preview) and casts the result back to Preview.
					return (Preview)WiaPropHelper.GetProperty(m_Item, nameof(Preview), typeof(Preview));
				}
				return m_Preview;
			}
			set
			{
				if (!TestForReadOnly(nameof(Preview)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(Preview), value);
					}
					else
					{
						m_Preview = value;
					}
				}
			}
		}

		[System.ComponentModel.ReadOnly(true)]
		public ShowPreviewControl ShowPreviewControl
		{
			get
			{
				if (m_Item != null)
				{
					// Passes typeof(ShowPreviewControl) and casts the result back to
					// ShowPreviewControl.
					return (ShowPreviewControl)WiaPropHelper.GetProperty(m_Item, nameof(ShowPreviewControl), typeof(ShowPreviewControl));
				}
				return m_ShowPreviewControl;
			}
			set
			{
				if (!TestForReadOnly(nameof(ShowPreviewControl)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(ShowPreviewControl), value);
					}
					else
					{
						m_ShowPreviewControl = value;
					}
				}
			}
		}

		[System.ComponentModel.ReadOnly(true)]
		public int SupportsChildItemCreation
		{
			get
			{
				if (m_Item != null)
				{
					// An int flag rather than a bool; any value the item or caller supplies is
					// kept as given.
					return (int)WiaPropHelper.GetProperty(m_Item, nameof(SupportsChildItemCreation), null);
				}
				return m_nSupportsChildItemCreation;
			}
			set
			{
				if (!TestForReadOnly(nameof(SupportsChildItemCreation)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(SupportsChildItemCreation), value);
					}
					else
					{
						m_nSupportsChildItemCreation = value;
					}
				}
			}
		}

		[System.ComponentModel.ReadOnly(true)]
		public PreviewType PreviewType
		{
			get
			{
				if (m_Item != null)
				{
					return (PreviewType)WiaPropHelper.GetProperty(m_Item, nameof(PreviewType), typeof(PreviewType));
				}
				return m_PreviewType;
			}
			set
			{
				if (!TestForReadOnly(nameof(PreviewType)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(PreviewType), value);
					}
					else
					{
						m_PreviewType = value;
					}
				}
			}
		}

		[System.ComponentModel.ReadOnly(true)]
		public TransferCapabilities TransferCapabilities
		{
			get
			{
				if (m_Item != null)
				{
					// The last property in the ReadOnly(true) group; the properties after it carry
					// no ReadOnly attribute.
					return (TransferCapabilities)WiaPropHelper.GetProperty(m_Item, nameof(TransferCapabilities), typeof(TransferCapabilities));
				}
				return m_TransferCapabilities;
			}
			set
			{
				if (!TestForReadOnly(nameof(TransferCapabilities)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(TransferCapabilities), value);
					}
					else
					{
						m_TransferCapabilities = value;
					}
				}
			}
		}

		#endregion Read only properties

		#region Read write properties

		/// <summary>
		/// Has no ReadOnly attribute. TestForReadOnly therefore finds the property, gets an empty
		/// attribute array and returns false, so the write goes through even on a read-only
		/// instance.
		/// </summary>
		public AccessRights AccessRights
		{
			get
			{
				if (m_Item != null)
				{
					return (AccessRights)WiaPropHelper.GetProperty(m_Item, nameof(AccessRights), typeof(AccessRights));
				}
				return m_AccessRights;
			}
			set
			{
				if (!TestForReadOnly(nameof(AccessRights)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(AccessRights), value);
					}
					else
					{
						m_AccessRights = value;
					}
				}
			}
		}

		#endregion

		/// <summary>
		/// This property and the ones after it also lack the attribute, so like AccessRights they
		/// accept writes in every state.
		/// </summary>
		public DataType DataType
		{
			get
			{
				if (m_Item != null)
				{
					return (DataType)WiaPropHelper.GetProperty(m_Item, nameof(DataType), typeof(DataType));
				}
				return m_DataType;
			}
			set
			{
				if (!TestForReadOnly(nameof(DataType)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(DataType), value);
					}
					else
					{
						m_DataType = value;
					}
				}
			}
		}

		/// <summary>
		/// Depth is not tied to ChannelsPerPixel or BitsPerChannel; setting it changes only this
		/// value.
		/// </summary>
		public int Depth
		{
			get
			{
				if (m_Item != null)
				{
					return (int)WiaPropHelper.GetProperty(m_Item, nameof(Depth), null);
				}
				return m_nDepth;
			}
			set
			{
				if (!TestForReadOnly(nameof(Depth)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(Depth), value);
					}
					else
					{
						m_nDepth = value;
					}
				}
			}
		}

		public ImageFormat Format
		{
			get
			{
				if (m_Item != null)
				{
					// Passes typeof(ImageFormat) and casts the result back to ImageFormat.
					return (ImageFormat)WiaPropHelper.GetProperty(m_Item, nameof(Format), typeof(ImageFormat));
				}
				return m_Format;
			}
			set
			{
				if (!TestForReadOnly(nameof(Format)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(Format), value);
					}
					else
					{
						m_Format = value;
					}
				}
			}
		}

		public Compression Compression
		{
			get
			{
				if (m_Item != null)
				{
					// Passes typeof(Compression) and casts the result back to Compression.
					return (Compression)WiaPropHelper.GetProperty(m_Item, nameof(Compression), typeof(Compression));
				}
				return m_Compression;
			}
			set
			{
				if (!TestForReadOnly(nameof(Compression)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(Compression), value);
					}
					else
					{
						m_Compression = value;
					}
				}
			}
		}

		public MediaType MediaType
		{
			get
			{
				if (m_Item != null)
				{
					// Passes typeof(MediaType) and casts the result back to MediaType.
					return (MediaType)WiaPropHelper.GetProperty(m_Item, nameof(MediaType), typeof(MediaType));
				}
				return m_MediaType;
			}
			set
			{
				if (!TestForReadOnly(nameof(MediaType)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(MediaType), value);
					}
					else
					{
						m_MediaType = value;
					}
				}
			}
		}

		public Planar Planar
		{
			get
			{
				if (m_Item != null)
				{
					// Passes typeof(Planar) and casts the result back to Planar.
					return (Planar)WiaPropHelper.GetProperty(m_Item, nameof(Planar), typeof(Planar));
				}
				return m_Planar;
			}
			set
			{
				if (!TestForReadOnly(nameof(Planar)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(Planar), value);
					}
					else
					{
						m_Planar = value;
					}
				}
			}
		}

		public CurrentIntent CurrentIntent
		{
			get
			{
				if (m_Item != null)
				{
					// When bound, this returns the item's value, and the ImageTypeColor field
					// default plays no part.
					return (CurrentIntent)WiaPropHelper.GetProperty(m_Item, nameof(CurrentIntent), typeof(CurrentIntent));
				}
				return m_CurrentIntent;
			}
			set
			{
				if (!TestForReadOnly(nameof(CurrentIntent)))
				{
					if (m_Item != null)
					{
						// Only the single CurrentIntent is written; the CurrentIntents list is not
						// updated to match.
						WiaPropHelper.SetProperty(m_Item, nameof(CurrentIntent), value);
					}
					else
					{
						m_CurrentIntent = value;
					}
				}
			}
		}

		public int HorizontalResolution
		{
			get
			{
				if (m_Item != null)
				{
					// Horizontal and vertical resolution are stored separately; setting one does
					// not change the other.
					return (int)WiaPropHelper.GetProperty(m_Item, nameof(HorizontalResolution), null);
				}
				return m_HorizontalResolution;
			}
			set
			{
				if (!TestForReadOnly(nameof(HorizontalResolution)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(HorizontalResolution), value);
					}
					else
					{
						m_HorizontalResolution = value;
					}
				}
			}
		}

		public int VerticalResolution
		{
			get
			{
				if (m_Item != null)
				{
					return (int)WiaPropHelper.GetProperty(m_Item, nameof(VerticalResolution), null);
				}
				return m_VerticalResolution;
			}
			set
			{
				if (!TestForReadOnly(nameof(VerticalResolution)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(VerticalResolution), value);
					}
					else
					{
						m_VerticalResolution = value;
					}
				}
			}
		}

		public int HorizontalStartPosition
		{
			get
			{
				if (m_Item != null)
				{
					// Start positions and extents are not clamped against each other or against
					// the max sizes. For example, an unbound instance keeps a start of 100 and an
					// extent of 5000 as given.
					return (int)WiaPropHelper.GetProperty(m_Item, nameof(HorizontalStartPosition), null);
				}
				return m_HorizontalStartPosition;
			}
			set
			{
				if (!TestForReadOnly(nameof(HorizontalStartPosition)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(HorizontalStartPosition), value);
					}
					else
					{
						m_HorizontalStartPosition = value;
					}
				}
			}
		}

		public int VerticalStartPosition
		{
			get
			{
				if (m_Item != null)
				{
					return (int)WiaPropHelper.GetProperty(m_Item, nameof(VerticalStartPosition), null);
				}
				return m_VerticalStartPosition;
			}
			set
			{
				if (!TestForReadOnly(nameof(VerticalStartPosition)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(VerticalStartPosition), value);
					}
					else
					{
						m_VerticalStartPosition = value;
					}
				}
			}
		}

		public int HorizontalExtent
		{
			get
			{
				if (m_Item != null)
				{
					// Extent is stored as given; it is not adjusted to the resolution or to the
					// page size.
					return (int)WiaPropHelper.GetProperty(m_Item, nameof(HorizontalExtent), null);
				}
				return m_HorizontalExtent;
			}
			set
			{
				if (!TestForReadOnly(nameof(HorizontalExtent)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(HorizontalExtent), value);
					}
					else
					{
						m_HorizontalExtent = value;
					}
				}
			}
		}

		public int VerticalExtent
		{
			get
			{
				if (m_Item != null)
				{
					return (int)WiaPropHelper.GetProperty(m_Item, nameof(VerticalExtent), null);
				}
				return m_VerticalExtent;
			}
			set
			{
				if (!TestForReadOnly(nameof(VerticalExtent)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(VerticalExtent), value);
					}
					else
					{
						m_VerticalExtent = value;
					}
				}
			}
		}

		public PhotometricInterpretation PhotometricInterpretation
		{
			get
			{
				if (m_Item != null)
				{
					// Passes typeof(PhotometricInterpretation) and casts the result back to that
					// type.
					return (PhotometricInterpretation)WiaPropHelper.GetProperty(m_Item, nameof(PhotometricInterpretation), typeof(PhotometricInterpretation));
				}
				return m_PhotometricInterpretation;
			}
			set
			{
				if (!TestForReadOnly(nameof(PhotometricInterpretation)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(PhotometricInterpretation), value);
					}
					else
					{
						m_PhotometricInterpretation = value;
					}
				}
			}
		}

		public int Brightness
		{
			get
			{
				if (m_Item != null)
				{
					// Brightness and Contrast are stored with no range check; negative values are
					// kept as they are.
					return (int)WiaPropHelper.GetProperty(m_Item, nameof(Brightness), null);
				}
				return m_Brightness;
			}
			set
			{
				if (!TestForReadOnly(nameof(Brightness)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(Brightness), value);
					}
					else
					{
						m_Brightness = value;
					}
				}
			}
		}

		public int Contrast
		{
			get
			{
				if (m_Item != null)
				{
					return (int)WiaPropHelper.GetProperty(m_Item, nameof(Contrast), null);
				}
				return m_Contrast;
			}
			set
			{
				if (!TestForReadOnly(nameof(Contrast)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(Contrast), value);
					}
					else
					{
						m_Contrast = value;
					}
				}
			}
		}

		public OrientationAndRotation Orientation
		{
			get
			{
				if (m_Item != null)
				{
					// Orientation and Rotation share the OrientationAndRotation type but use
					// different keys, so each one reads and writes its own value.
					return (OrientationAndRotation)WiaPropHelper.GetProperty(m_Item, nameof(Orientation), typeof(OrientationAndRotation));
				}
				return m_Orientation;
			}
			set
			{
				if (!TestForReadOnly(nameof(Orientation)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(Orientation), value);
					}
					else
					{
						m_Orientation = value;
					}
				}
			}
		}

		public OrientationAndRotation Rotation
		{
			get
			{
				if (m_Item != null)
				{
					return (OrientationAndRotation)WiaPropHelper.GetProperty(m_Item, nameof(Rotation), typeof(OrientationAndRotation));
				}
				return m_Rotation;
			}
			set
			{
				if (!TestForReadOnly(nameof(Rotation)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(Rotation), value);
					}
					else
					{
						m_Rotation = value;
					}
				}
			}
		}

		public int Threshold
		{
			get
			{
				if (m_Item != null)
				{
					// Threshold is stored as a raw int with no range check.
					return (int)WiaPropHelper.GetProperty(m_Item, nameof(Threshold), null);
				}
				return m_Threshold;
			}
			set
			{
				if (!TestForReadOnly(nameof(Threshold)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(Threshold), value);
					}
					else
					{
						m_Threshold = value;
					}
				}
			}
		}

		public int DeskewX
		{
			get
			{
				if (m_Item != null)
				{
					// DeskewX and DeskewY are independent values; AutoDeskew does not change
					// either of them.
					return (int)WiaPropHelper.GetProperty(m_Item, nameof(DeskewX), null);
				}
				return m_DeskewX;
			}
			set
			{
				if (!TestForReadOnly(nameof(DeskewX)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(DeskewX), value);
					}
					else
					{
						m_DeskewX = value;
					}
				}
			}
		}

		public int DeskewY
		{
			get
			{
				if (m_Item != null)
				{
					return (int)WiaPropHelper.GetProperty(m_Item, nameof(DeskewY), null);
				}
				return m_DeskewY;
			}
			set
			{
				if (!TestForReadOnly(nameof(DeskewY)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(DeskewY), value);
					}
					else
					{
						m_DeskewY = value;
					}
				}
			}
		}

		public SegmentationFilter Segmentation
		{
			get
			{
				if (m_Item != null)
				{
					// The key is "Segmentation", while the type passed is SegmentationFilter.
					return (SegmentationFilter)WiaPropHelper.GetProperty(m_Item, nameof(Segmentation), typeof(SegmentationFilter));
				}
				return m_Segmentation;
			}
			set
			{
				if (!TestForReadOnly(nameof(Segmentation)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(Segmentation), value);
					}
					else
					{
						m_Segmentation = value;
					}
				}
			}
		}

		public DocumentHandlingSelect DocumentHandlingSelect
		{
			get
			{
				if (m_Item != null)
				{
					// Passes typeof(DocumentHandlingSelect) and casts the result back to that
					// type.
					return (DocumentHandlingSelect)WiaPropHelper.GetProperty(m_Item, nameof(DocumentHandlingSelect), typeof(DocumentHandlingSelect));
				}
				return m_DocumentHandlingSelect;
			}
			set
			{
				if (!TestForReadOnly(nameof(DocumentHandlingSelect)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(DocumentHandlingSelect), value);
					}
					else
					{
						m_DocumentHandlingSelect = value;
					}
				}
			}
		}

		public int Pages
		{
			get
			{
				if (m_Item != null)
				{
					// Pages is a plain int; zero and negative values are stored as they are.
					return (int)WiaPropHelper.GetProperty(m_Item, nameof(Pages), null);
				}
				return m_Pages;
			}
			set
			{
				if (!TestForReadOnly(nameof(Pages)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(Pages), value);
					}
					else
					{
						m_Pages = value;
					}
				}
			}
		}

		public PageSize PageSize
		{
			get
			{
				if (m_Item != null)
				{
					// When unbound, this returns Letter until a value is set.
					return (PageSize)WiaPropHelper.GetProperty(m_Item, nameof(PageSize), typeof(PageSize));
				}
				return m_PageSize;
			}
			set
			{
				if (!TestForReadOnly(nameof(PageSize)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(PageSize), value);
					}
					else
					{
						m_PageSize = value;
					}
				}
			}
		}

		public FilmScanMode FilmScanMode
		{
			get
			{
				if (m_Item != null)
				{
					// Passes typeof(FilmScanMode) and casts the result back to FilmScanMode.
					return (FilmScanMode)WiaPropHelper.GetProperty(m_Item, nameof(FilmScanMode), typeof(FilmScanMode));
				}
				return m_FilmScanMode;
			}
			set
			{
				if (!TestForReadOnly(nameof(FilmScanMode)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(FilmScanMode), value);
					}
					else
					{
						m_FilmScanMode = value;
					}
				}
			}
		}

		public Lamp Lamp
		{
			get
			{
				if (m_Item != null)
				{
					// Passes typeof(Lamp) and casts the result back to Lamp.
					return (Lamp)WiaPropHelper.GetProperty(m_Item, nameof(Lamp), typeof(Lamp));
				}
				return m_Lamp;
			}
			set
			{
				if (!TestForReadOnly(nameof(Lamp)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(Lamp), value);
					}
					else
					{
						m_Lamp = value;
					}
				}
			}
		}

		public int AutoOff
		{
			get
			{
				if (m_Item != null)
				{
					// AutoOff is stored as a raw int; it is not converted to any unit here.
					return (int)WiaPropHelper.GetProperty(m_Item, nameof(AutoOff), null);
				}
				return m_AutoOff;
			}
			set
			{
				if (!TestForReadOnly(nameof(AutoOff)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(AutoOff), value);
					}
					else
					{
						m_AutoOff = value;
					}
				}
			}
		}

		public AutoDeskew AutoDeskew
		{
			get
			{
				if (m_Item != null)
				{
					// Passes typeof(AutoDeskew) and casts the result back to AutoDeskew.
					return (AutoDeskew)WiaPropHelper.GetProperty(m_Item, nameof(AutoDeskew), typeof(AutoDeskew));
				}
				return m_AutoDeskew;
			}
			set
			{
				if (!TestForReadOnly(nameof(AutoDeskew)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(AutoDeskew), value);
					}
					else
					{
						m_AutoDeskew = value;
					}
				}
			}
		}

		public int HorizontalScaling
		{
			get
			{
				if (m_Item != null)
				{
					// Horizontal and vertical scaling are separate values; setting one leaves the
					// other unchanged.
					return (int)WiaPropHelper.GetProperty(m_Item, nameof(HorizontalScaling), null);
				}
				return m_HorizontalScaling;
			}
			set
			{
				if (!TestForReadOnly(nameof(HorizontalScaling)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(HorizontalScaling), value);
					}
					else
					{
						m_HorizontalScaling = value;
					}
				}
			}
		}

		public int VerticalScaling
		{
			get
			{
				if (m_Item != null)
				{
					return (int)WiaPropHelper.GetProperty(m_Item, nameof(VerticalScaling), null);
				}
				return m_VerticalScaling;
			}
			set
			{
				if (!TestForReadOnly(nameof(VerticalScaling)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(VerticalScaling), value);
					}
					else
					{
						m_VerticalScaling = value;
					}
				}
			}
		}

		public string FilmNodeName
		{
			get
			{
				if (m_Item != null)
				{
					// When bound, a null string from the item is returned as null instead of the
					// empty-string default.
					return (string)WiaPropHelper.GetProperty(m_Item, nameof(FilmNodeName), null);
				}
				return m_FilmNodeName;
			}
			set
			{
				if (!TestForReadOnly(nameof(FilmNodeName)))
				{
					if (m_Item != null)
					{
						WiaPropHelper.SetProperty(m_Item, nameof(FilmNodeName), value);
					}
					else
					{
						m_FilmNodeName = value;
					}
				}
			}
		}

		/// <summary>
		/// Despite its field-style name, this is an internal property. Setting it true lets writes
		/// to ReadOnly(true) properties through until it is set back to false, and nothing in this
		/// class resets it.
		/// </summary>
		internal bool m_InternalChange
		{
			get
			{
				return m_bCountingInternalChanges;
			}
			set
			{
				m_bCountingInternalChanges = value;
			}
		}

		/// <summary>
		/// Creates an unbound instance, so every property reads and writes its own backing field.
		/// </summary>
		internal ImageSettings(bool readOnly)
		{
			m_bReadOnly = readOnly;
		}

		/// <summary>
		/// If Item is non-null, every getter except CurrentIntents reads from it, and every allowed
		/// setter writes to it. If Item is null, the instance behaves like one from the
		/// single-argument constructor.
		/// </summary>
		internal ImageSettings(object Item, bool readOnly)
		{
			m_Item = Item;
			m_bReadOnly = readOnly;
		}

		/// <summary>
		/// The design-mode flag that the constructors take as readOnly.
		/// </summary>
		internal void SetDesignMode(bool value)
		{
			// Can be called at any time. Passing false makes every setter writable at once,
			// including the ReadOnly(true) ones; passing true turns the attribute checks back on.
			m_bReadOnly = value;
		}

		/// <summary>
		/// Returns true only when the write must be dropped. The order of checks matters: the
		/// internal-change flag overrides everything, then a writable instance allows all writes,
		/// and only then is the attribute read. For example, on a read-only instance Brightness has
		/// no attribute and returns false, while ItemName has ReadOnly(true) and returns true.
		/// </summary>
		private bool TestForReadOnly(string szKey)
		{
			if (m_InternalChange)
			{
				return false;
			}
			if (!m_bReadOnly)
			{
				return false;
			}
			// A null or empty key skips the lookup and allows the write. Every setter here passes
			// a nameof value, so the key is never empty in this class.
			if (!string.IsNullOrEmpty(szKey))
			{
				// The lookup runs on every write to a read-only instance; its result is not
				// cached.
				System.Reflection.PropertyInfo pi = GetType().GetProperty(szKey);
				if (pi != null)
				{
					// inherit: false means only attributes declared directly on the property are
					// counted.
					object[] atts = pi.GetCustomAttributes(typeof(System.ComponentModel.ReadOnlyAttribute), inherit: false);
					if (atts != null)
					{
						if (atts.Length != 0)
						{
							// The attribute's own flag decides the result, so a property marked
							// ReadOnly(false) would return false here and let the write through.
							return (atts[0] as System.ComponentModel.ReadOnlyAttribute).IsReadOnly;
						}
					}
				}
			}
			// Reached when the property is not found or has no ReadOnly attribute; in both cases
			// the write is allowed.
			return false;
		}
	}
}
