using System;
using System.Collections.Generic;
using System.Linq;

namespace CyraNia.WPF.ImgScan.WIA
{
	/// <summary>
	/// The settings that are being used for a specific image acquisition from a device.
	/// </summary>
	public class ImageSettings
	{
		#region 变量及属性

		#region 变量

		/// <summary>
		/// Null means no device item is attached. Every property then reads and writes its local
		/// field instead of the device, so the field values only matter while this stays null.
		/// </summary>
		object wiaImage;
		/// <summary>
		/// Local default used until a device is attached. The device value replaces it only for
		/// reads; the field is never refreshed from the device.
		/// </summary>
		CurrentIntent currentIntent = CurrentIntent.ImageTypeColor;
		DocumentHandlingSelect documentHandlingSelect;
		/// <summary>
		/// Local default page size, returned by PageSize while no device item is attached.
		/// </summary>
		PageSize pageSize = PageSize.Letter;
		/// <summary>
		/// Consulted by ReadOnly. The constructor overwrites this default with its argument.
		/// </summary>
		bool itemPropertiesCanBeRead = true;
		string itemName = string.Empty;
		string fullItemName = string.Empty;
		ushort itemTime;
		WiaItemFlag itemFlags;
		string preferredFormat = string.Empty;
		int channelsPerPixel;
		int bitsPerChannel;
		int pixelsPerLine;
		int bytesPerLine;
		int numberOfLines;
		int gammaCurves;
		int itemSize;
		int colorProfile;
		int minBufferSize;
		int bufferSize;
		int regionType;
		string icmProfileName = string.Empty;
		int appColorMapping;
		string streamCompatibilityID = string.Empty;
		string filenameExtension = string.Empty;
		SuppressPropertyPage suppressPropertyPage;
		string itemCategory = string.Empty;
		int uploadItemSize;
		int itemsStored;
		ushort rawBitsPerChannel;
		/// <summary>
		/// Only property without a device-backed getter. It always returns this field, even when a
		/// device item is attached.
		/// </summary>
		List<CurrentIntent> currentIntents;
		int invert;
		Mirror mirror;
		int warmUpTime;
		int maxHorizontalSize;
		int maxVerticalSize;
		int minHorizontalSize;
		int minVerticalSize;
		HorizontalRegistration sheetFeederRegistration;
		int horizontalOpticalResolution;
		int verticalOpticalResolution;
		int pageWidth;
		int pageHeight;
		Preview preview;
		ShowPreviewControl showPreviewControl;
		int supportsChildItemCreation;
		PreviewType previewType;
		TransferCapabilities transferCapabilities;
		AccessRights accessRights;
		DataType dataType;
		int depth;
		ImageFormat format;
		Compression compression;
		MediaType mediaType;
		Planar planar;
		int horizontalResolution;
		int verticalResolution;
		int horizontalStartPosition;
		int verticalStartPosition;
		int horizontalExtent;
		int verticalExtent;
		PhotometricInterpretation photometricInterpretation;
		int brightness;
		int contrast;
		OrientationAndRotation orientation;
		OrientationAndRotation rotation;
		int threshold;
		int deskewX;
		int deskewY;
		SegmentationFilter segmentation;
		int pages;
		FilmScanMode filmScanMode;
		Lamp lamp;
		int autoOff;
		AutoDeskew autoDeskew;
		int horizontalScaling;
		int verticalScaling;
		string filmNodeName = string.Empty;
		/// <summary>
		/// Consulted first by ReadOnly, before the per-property attribute lookup.
		/// </summary>
		bool isReadOnly;

		#endregion

		#region 属性

		/// <summary>
		/// Name of the item.
		/// </summary>
		[System.ComponentModel.ReadOnly(true)]
		public string ItemName
		{
			// The cast unboxes whatever the device returns, so the device value must be a boxed
			// string here. The int and ushort properties below need an exact boxed int or ushort,
			// otherwise the cast throws InvalidCastException.
			get { return wiaImage == null ? itemName : (string)wiaImage.ComPropertyGet(WiaPropertyTag.ItemName, null); }
			set
			{ 
				// Every setter follows this pattern. When ReadOnly reports the property as
				// read-only, the assignment is silently dropped, with no exception and no change
				// to the device or the field.
				if (!ReadOnly(WiaPropertyTag.ItemName))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.ItemName, value);
					else
						itemName = value;
				}
			}
		}

		/// <summary>
		/// Fully qualified name of the item. That is, this property is the name of a scan item preceded by the parent item name(s). Each parent name is separated by a backslash.
		/// </summary>
		[System.ComponentModel.ReadOnly(true)]
		public string FullItemName
		{
			get { return wiaImage == null ? fullItemName : (string)wiaImage.ComPropertyGet(WiaPropertyTag.FullItemName, null); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.FullItemName))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.FullItemName, value);
					else
						fullItemName = value;
				}
			}
		}

		/// <summary>
		/// Item timestamp may be used to determine which items have changed since the last device enumeration.
		/// </summary>
		[System.ComponentModel.ReadOnly(true)]
		public ushort ItemTime
		{
			get { return wiaImage == null ? itemTime : (ushort)wiaImage.ComPropertyGet(WiaPropertyTag.ItemTime, null); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.ItemTime))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.ItemTime, value);
					else
						itemTime = value;
				}
			}
		}

		/// <summary>
		/// Item flags that provide information about an item's capabilities.
		/// Examples: Can this item create child items? Can this item contain a file? Will this item stay around permanently? Is this item a storage item?
		/// </summary>
		[System.ComponentModel.ReadOnly(true)]
		public WiaItemFlag ItemFlags
		{
			// Enum-typed properties pass the target enum type so the device value can be converted
			// before the cast. Plain int and string properties pass null.
			get { return wiaImage == null ? itemFlags : (WiaItemFlag)wiaImage.ComPropertyGet(WiaPropertyTag.ItemFlags, typeof(WiaItemFlag)); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.ItemFlags))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.ItemFlags, value);
					else
						itemFlags = value;
				}
			}
		}

		/// <summary>
		/// Indicates the file format that the device would like the application to use.
		/// This is not always provided by the device driver.
		/// </summary>
		[System.ComponentModel.ReadOnly(true)]
		public string PreferredFormat
		{
			get { return wiaImage == null ? preferredFormat : (string)wiaImage.ComPropertyGet(WiaPropertyTag.PreferredFormat, null); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.PreferredFormat))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.PreferredFormat, value);
					else
						preferredFormat = value;
				}
			}
		}

		/// <summary>
		/// Indicates the number of color planes of the image to be transferred.
		/// </summary>
		[System.ComponentModel.ReadOnly(true)]
		public int ChannelsPerPixel
		{
			get { return wiaImage == null ? channelsPerPixel : (int)wiaImage.ComPropertyGet(WiaPropertyTag.ChannelsPerPixel, null); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.ChannelsPerPixel))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.ChannelsPerPixel, value);
					else
						channelsPerPixel = value;
				}
			}
		}

		/// <summary>
		/// Number of bits per color plane.
		/// </summary>
		[System.ComponentModel.ReadOnly(true)]
		public int BitsPerChannel
		{
			get { return wiaImage == null ? bitsPerChannel : (int)wiaImage.ComPropertyGet(WiaPropertyTag.BitsPerChannel, null); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.BitsPerChannel))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.BitsPerChannel, value);
					else
						bitsPerChannel = value;
				}
			}
		}

		/// <summary>
		/// Indicates the number of pixels per line on the image to be transferred. This is the width of the image.
		/// </summary>
		[System.ComponentModel.ReadOnly(true)]
		public int PixelsPerLine
		{
			get { return wiaImage == null ? pixelsPerLine : (int)wiaImage.ComPropertyGet(WiaPropertyTag.PixelsPerLine, null); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.PixelsPerLine))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.PixelsPerLine, value);
					else
						pixelsPerLine = value;
				}
			}
		}

		/// <summary>
		/// Indicates the number of data bytes in one scan line.
		/// </summary>
		[System.ComponentModel.ReadOnly(true)]
		public int BytesPerLine
		{
			get { return wiaImage == null ? bytesPerLine : (int)wiaImage.ComPropertyGet(WiaPropertyTag.BytesPerLine, null); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.BytesPerLine))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.BytesPerLine, value);
					else
						bytesPerLine = value;
				}
			}
		}

		/// <summary>
		/// Indicates the number of scan lines in the image to be transferred. This is the height of the image.
		/// </summary>
		[System.ComponentModel.ReadOnly(true)]
		public int NumberOfLines
		{
			get { return wiaImage == null ? numberOfLines : (int)wiaImage.ComPropertyGet(WiaPropertyTag.NumberOfLines, null); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.NumberOfLines))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.NumberOfLines, value);
					else
						numberOfLines = value;
				}
			}
		}

		/// <summary>
		/// Indicates the number of gamma curves in the transmitted data.
		/// </summary>
		[System.ComponentModel.ReadOnly(true)]
		public int GammaCurves
		{
			get { return wiaImage == null ? gammaCurves : (int)wiaImage.ComPropertyGet(WiaPropertyTag.GammaCurves, null); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.GammaCurves))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.GammaCurves, value);
					else
						gammaCurves = value;
				}
			}
		}

		/// <summary>
		/// Total number of data bytes in the image to be transferred.
		/// </summary>
		[System.ComponentModel.ReadOnly(true)]
		public int ItemSize
		{
			get { return wiaImage == null ? itemSize : (int)wiaImage.ComPropertyGet(WiaPropertyTag.ItemSize, null); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.ItemSize))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.ItemSize, value);
					else
						itemSize = value;
				}
			}
		}

		/// <summary>
		/// Color profile preference.
		/// </summary>
		[System.ComponentModel.ReadOnly(true)]
		public int ColorProfile
		{
			get { return wiaImage == null ? colorProfile : (int)wiaImage.ComPropertyGet(WiaPropertyTag.ColorProfile, null); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.ColorProfile))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.ColorProfile, value);
					else
						colorProfile = value;
				}
			}
		}

		/// <summary>
		/// Indicates the minimum required buffer size to use when data is being transferred.
		/// </summary>
		[System.ComponentModel.ReadOnly(true)]
		public int MinBufferSize
		{
			get { return wiaImage == null ? minBufferSize : (int)wiaImage.ComPropertyGet(WiaPropertyTag.MinBufferSize, null); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.MinBufferSize))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.MinBufferSize, value);
					else
						minBufferSize = value;
				}
			}
		}

		/// <summary>
		/// Indicates the size of the buffer that the AE allocates and tells the driver it should use for data transfer.
		/// </summary>
		[System.ComponentModel.ReadOnly(true)]
		public int BufferSize
		{
			get { return wiaImage == null ? bufferSize : (int)wiaImage.ComPropertyGet(WiaPropertyTag.BufferSize, null); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.BufferSize))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.BufferSize, value);
					else
						bufferSize = value;
				}
			}
		}

		/// <summary>
		/// Indicates the region type to use during scanner image transfers.
		/// </summary>
		[System.ComponentModel.ReadOnly(true)]
		public int RegionType
		{
			get { return wiaImage == null ? regionType : (int)wiaImage.ComPropertyGet(WiaPropertyTag.RegionType, null); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.RegionType))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.RegionType, value);
					else
						regionType = value;
				}
			}
		}

		/// <summary>
		/// Indicates the ICM profile name.
		/// </summary>
		[System.ComponentModel.ReadOnly(true)]
		public string IcmProfileName
		{
			get { return wiaImage == null ? icmProfileName : (string)wiaImage.ComPropertyGet(WiaPropertyTag.IcmProfileName, null); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.IcmProfileName))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.IcmProfileName, value);
					else
						icmProfileName = value;
				}
			}
		}

		/// <summary>
		/// Indicates how colors are mapped from a 16-bit data type to an 8-bit data type.
		/// </summary>
		[System.ComponentModel.ReadOnly(true)]
		public int AppColorMapping
		{
			get { return wiaImage == null ? appColorMapping : (int)wiaImage.ComPropertyGet(WiaPropertyTag.AppColorMapping, null); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.AppColorMapping))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.AppColorMapping, value);
					else
						appColorMapping = value;
				}
			}
		}

		/// <summary>
		/// This field (Scanner Stream Compatibility ID) contains a GUID string that uniquely identifies an Application Compatibility ID (STI_STREAM_ID).
		/// </summary>
		[System.ComponentModel.ReadOnly(true)]
		public string StreamCompatibilityID
		{
			get { return wiaImage == null ? streamCompatibilityID : (string)wiaImage.ComPropertyGet(WiaPropertyTag.StreamCompatibilityID, null); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.StreamCompatibilityID))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.StreamCompatibilityID, value);
					else
						streamCompatibilityID = value;
				}
			}
		}
		/// <summary>
		/// Extension for the image file that contains the image data. This is used by WIA exclusively.
		/// </summary>
		[System.ComponentModel.ReadOnly(true)]
		public string FilenameExtension
		{
			get { return wiaImage == null ? filenameExtension : (string)wiaImage.ComPropertyGet(WiaPropertyTag.FilenameExtension, null); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.FilenameExtension))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.FilenameExtension, value);
					else
						filenameExtension = value;
				}
			}
		}

		/// <summary>
		/// Function to use when driver suppresses device dialog box.
		/// </summary>
		[System.ComponentModel.ReadOnly(true)]
		public SuppressPropertyPage SuppressPropertyPage
		{
			get { return wiaImage == null ? suppressPropertyPage : (SuppressPropertyPage)(wiaImage.ComPropertyGet(WiaPropertyTag.SuppressPropertyPage, typeof(SuppressPropertyPage))); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.SuppressPropertyPage))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.SuppressPropertyPage, value);
					else
						suppressPropertyPage = value;
				}
			}
		}

		/// <summary>
		/// This field contains the item’s category, which is a GUID string that describes the item’s purpose.
		/// </summary>
		[System.ComponentModel.ReadOnly(true)]
		public string ItemCategory
		{
			get { return wiaImage == null ? itemCategory : (string)wiaImage.ComPropertyGet(WiaPropertyTag.ItemCategory, null); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.ItemCategory))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.ItemCategory, value);
					else
						itemCategory = value;
				}
			}
		}

		/// <summary>
		/// Anticipated total number of data bytes that will be uploaded.
		/// The device driver uses this for determining resource requests.
		/// </summary>
		[System.ComponentModel.ReadOnly(true)]
		public int UploadItemSize
		{
			get { return wiaImage == null ? uploadItemSize : (int)wiaImage.ComPropertyGet(WiaPropertyTag.UploadItemSize, null); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.UploadItemSize))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.UploadItemSize, value);
					else
						uploadItemSize = value;
				}
			}
		}

		/// <summary>
		/// Indicates the number of phases in this direct acquisition image transfer.
		/// Generally, this will indicate the number of scans required to get the image that the user sees in the preview window.
		/// This field is used for flat-bed scanners and cameras.
		/// </summary>
		[System.ComponentModel.ReadOnly(true)]
		public int ItemsStored
		{
			get { return wiaImage == null ? itemsStored : (int)wiaImage.ComPropertyGet(WiaPropertyTag.ItemsStored, null); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.ItemsStored))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.ItemsStored, value);
					else
						itemsStored = value;
				}
			}
		}

		/// <summary>
		/// Some device’s support more than 16 color depths through their native driver.
		/// This property allows the actual device bits per channel to be accessed.
		/// </summary>
		[System.ComponentModel.ReadOnly(true)]
		public ushort RawBitsPerChannel
		{
			// The device value must be a boxed ushort. A boxed int would make this unboxing cast
			// throw.
			get { return wiaImage == null ? rawBitsPerChannel : (ushort)wiaImage.ComPropertyGet(WiaPropertyTag.RawBitsPerChannel, null); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.RawBitsPerChannel))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.RawBitsPerChannel, value);
					else
						rawBitsPerChannel = value;
				}
			}
		}

		/// <summary>
		/// Supported device current intent values.
		/// </summary>
		[System.ComponentModel.ReadOnly(true)]
		public List<CurrentIntent> CurrentIntents
		{
			// Returns the locally held list whether or not a device item is attached. No device
			// read happens here.
			get { return currentIntents; }
			set
			{ 
				// The device is written before the local field. If ApplyObject throws,
				// currentIntents keeps its previous value.
				if (!ReadOnly(WiaPropertyTag.CurrentIntents))
				{
					((System.Collections.IList)value).ApplyObject(WiaPropertyTag.CurrentIntents, wiaImage);
					// The caller's list instance is stored, so later changes to that list show up
					// through this getter without being sent to the device.
					currentIntents = value;
				}
			}
		}

		/// <summary>
		/// Invert transfer image indicator.
		/// </summary>
		[System.ComponentModel.ReadOnly(true)]
		public int Invert
		{
			get { return wiaImage == null ? invert : (int)wiaImage.ComPropertyGet(WiaPropertyTag.Invert, null); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.Invert))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.Invert, value);
					else
						invert = value;
				}
			}
		}

		/// <summary>
		/// Indicates axis on which to mirror image data during transfer.
		/// </summary>
		[System.ComponentModel.ReadOnly(true)]
		public Mirror Mirror
		{
			get { return wiaImage == null ? mirror : (Mirror)(wiaImage.ComPropertyGet(WiaPropertyTag.Mirror, typeof(Mirror))); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.Mirror))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.Mirror, value);
					else
						mirror = value;
				}
			}
		}

		/// <summary>
		/// Indicates the amount of time in seconds that a lamp needs to warm up.
		/// </summary>
		[System.ComponentModel.ReadOnly(true)]
		public int WarmUpTime
		{
			get { return wiaImage == null ? warmUpTime : (int)wiaImage.ComPropertyGet(WiaPropertyTag.WarmUpTime, null); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.WarmUpTime))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.WarmUpTime, value);
					else
						warmUpTime = value;
				}
			}
		}

		/// <summary>
		/// Indicates the horizontal resolution in pixels per inch that the device is able to scan or capture.
		/// The size returned is for the largest document that the device can handle.
		/// </summary>
		[System.ComponentModel.ReadOnly(true)]
		public int MaxHorizontalSize
		{
			get { return wiaImage == null ? maxHorizontalSize : (int)wiaImage.ComPropertyGet(WiaPropertyTag.MaxHorizontalSize, null); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.MaxHorizontalSize))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.MaxHorizontalSize, value);
					else
						maxHorizontalSize = value;
				}
			}
		}

		/// <summary>
		/// Indicates the vertical resolution in pixels per inch that the device is able to scan or capture.
		/// The size returned is for the largest document that the device can handle.
		/// </summary>
		[System.ComponentModel.ReadOnly(true)]
		public int MaxVerticalSize
		{
			get { return wiaImage == null ? maxVerticalSize : (int)wiaImage.ComPropertyGet(WiaPropertyTag.MaxVerticalSize, null); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.MaxVerticalSize))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.MaxVerticalSize, value);
					else
						maxVerticalSize = value;
				}
			}
		}

		/// <summary>
		/// Indicates the horizontal resolution in pixels per inch that the device is able to scan or capture.
		/// The size returned is for the smallest document that the device can handle.
		/// </summary>
		[System.ComponentModel.ReadOnly(true)]
		public int MinHorizontalSize
		{
			get { return wiaImage == null ? minHorizontalSize : (int)wiaImage.ComPropertyGet(WiaPropertyTag.MinHorizontalSize, null); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.MinHorizontalSize))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.MinHorizontalSize, value);
					else
						minHorizontalSize = value;
				}
			}
		}

		/// <summary>
		/// Indicates the vertical resolution in pixels per inch that the device is able to scan or capture.
		/// The size returned is for the smallest document that the device can handle.
		/// </summary>
		[System.ComponentModel.ReadOnly(true)]
		public int MinVerticalSize
		{
			get { return wiaImage == null ? minVerticalSize : (int)wiaImage.ComPropertyGet(WiaPropertyTag.MinVerticalSize, null); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.MinVerticalSize))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.MinVerticalSize, value);
					else
						minVerticalSize = value;
				}
			}
		}

		/// <summary>
		/// Indicates how the paper will be fed into a sheet feed scanner.
		/// </summary>
		[System.ComponentModel.ReadOnly(true)]
		public HorizontalRegistration SheetFeederRegistration
		{
			get { return wiaImage == null ? sheetFeederRegistration : (HorizontalRegistration)(wiaImage.ComPropertyGet(WiaPropertyTag.SheetFeederRegistration, typeof(HorizontalRegistration))); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.SheetFeederRegistration))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.SheetFeederRegistration, value);
					else
						sheetFeederRegistration = value;
				}
			}
		}

		/// <summary>
		/// Indicates the intrinsic horizontal resolution at which the digitizer can sense information along the X axis.
		/// </summary>
		[System.ComponentModel.ReadOnly(true)]
		public int HorizontalOpticalResolution
		{
			get { return wiaImage == null ? horizontalOpticalResolution : (int)wiaImage.ComPropertyGet(WiaPropertyTag.HorizontalOpticalResolution, null); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.HorizontalOpticalResolution))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.HorizontalOpticalResolution, value);
					else
						horizontalOpticalResolution = value;
				}
			}
		}

		/// <summary>
		/// Indicates the intrinsic vertical resolution at which the digitizer can sense information along the Y axis.
		/// </summary>
		[System.ComponentModel.ReadOnly(true)]
		public int VerticalOpticalResolution
		{
			get { return wiaImage == null ? verticalOpticalResolution : (int)wiaImage.ComPropertyGet(WiaPropertyTag.VerticalOpticalResolution, null); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.VerticalOpticalResolution))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.VerticalOpticalResolution, value);
					else
						verticalOpticalResolution = value;
				}
			}
		}

		/// <summary>
		/// Indicates the physical width of the media to be scanned.
		/// </summary>
		[System.ComponentModel.ReadOnly(true)]
		public int PageWidth
		{
			get { return wiaImage == null ? pageWidth : (int)wiaImage.ComPropertyGet(WiaPropertyTag.PageWidth, null); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.PageWidth))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.PageWidth, value);
					else
						pageWidth = value;
				}
			}
		}

		/// <summary>
		/// Indicates the physical height of the media to be scanned.
		/// </summary>
		[System.ComponentModel.ReadOnly(true)]
		public int PageHeight
		{
			get { return wiaImage == null ? pageHeight : (int)wiaImage.ComPropertyGet(WiaPropertyTag.PageHeight, null); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.PageHeight))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.PageHeight, value);
					else
						pageHeight = value;
				}
			}
		}

		/// <summary>
		/// Indicates how the application should prepare to display a preview image.
		/// </summary>
		[System.ComponentModel.ReadOnly(true)]
		public Preview Preview
		{
			get { return wiaImage == null ? preview : (Preview)(wiaImage.ComPropertyGet(WiaPropertyTag.Preview, typeof(Preview))); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.Preview))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.Preview, value);
					else
						preview = value;
				}
			}
		}

		/// <summary>
		/// If this item supports the creation of child items, this property indicates a preferred preview control URL (COM Object or HTML Page) to use when this item or its child items are selected.
		/// </summary>
		[System.ComponentModel.ReadOnly(true)]
		public ShowPreviewControl ShowPreviewControl
		{
			get { return wiaImage == null ? showPreviewControl : (ShowPreviewControl)(wiaImage.ComPropertyGet(WiaPropertyTag.ShowPreviewControl, typeof(ShowPreviewControl))); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.ShowPreviewControl))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.ShowPreviewControl, value);
					else
						showPreviewControl = value;
				}
			}
		}

		/// <summary>
		/// Indicates whether this item can create child items.
		/// </summary>
		[System.ComponentModel.ReadOnly(true)]
		public int SupportsChildItemCreation
		{
			get { return wiaImage == null ? supportsChildItemCreation : (int)wiaImage.ComPropertyGet(WiaPropertyTag.SupportsChildItemCreation, null); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.SupportsChildItemCreation))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.SupportsChildItemCreation, value);
					else
						supportsChildItemCreation = value;
				}
			}
		}

		/// <summary>
		/// This field is not used by WIA, but is necessary for STI-NT compatibility.
		/// </summary>
		[System.ComponentModel.ReadOnly(true)]
		public PreviewType PreviewType
		{
			get { return wiaImage == null ? previewType : (PreviewType)(wiaImage.ComPropertyGet(WiaPropertyTag.PreviewType, typeof(PreviewType))); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.PreviewType))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.PreviewType, value);
					else
						previewType = value;
				}
			}
		}

		/// <summary>
		/// This field is not used by WIA, but is necessary for STI-NT compatibility.
		/// </summary>
		[System.ComponentModel.ReadOnly(true)]
		public TransferCapabilities TransferCapabilities
		{
			get { return wiaImage == null ? transferCapabilities : (TransferCapabilities)(wiaImage.ComPropertyGet(WiaPropertyTag.TransferCapabilities, typeof(TransferCapabilities))); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.TransferCapabilities))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.TransferCapabilities, value);
					else
						transferCapabilities = value;
				}
			}
		}

		/// <summary>
		/// Checked ahead of the attribute lookup in ReadOnly. Internal so only this assembly can
		/// change it.
		/// </summary>
		internal bool IsReadOnly
		{
			get { return isReadOnly; }
			set { isReadOnly = value; }
		}
		/// <summary>
		/// This field indicates the type of access rights that the application has to the data that is associated with the current item.
		/// This field is used only by WIA.
		/// </summary>
		public AccessRights AccessRights
		{
			get { return wiaImage == null ? accessRights : (AccessRights)(wiaImage.ComPropertyGet(WiaPropertyTag.AccessRights, typeof(AccessRights))); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.AccessRights))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.AccessRights, value);
					else
						accessRights = value;
				}
			}
		}

		/// <summary>
		/// Data type to use during the transfer when using the Microsoft Windows WIA 2.0 driver for scanning or when using the Windows WIA 2.0 1394 digital camera driver. Affects the format of the transferred image.
		/// </summary>
		public DataType DataType
		{
			get { return wiaImage == null ? dataType : (DataType)(wiaImage.ComPropertyGet(WiaPropertyTag.DataType, typeof(DataType))); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.DataType))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.DataType, value);
					else
						dataType = value;
				}
			}
		}

		/// <summary>
		/// Bits per pixel (bpp) to use during the transfer when using the Microsoft Windows WIA 2.0 driver for scanning or when using the Windows WIA 2.0 1394 Digital Camera driver.
		/// This affects the format of the transferred image.
		/// </summary>
		public int Depth
		{
			get { return wiaImage == null ? depth : (int)wiaImage.ComPropertyGet(WiaPropertyTag.Depth, null); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.Depth))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.Depth, value);
					else
						depth = value;
				}
			}
		}

		/// <summary>
		/// File format to use when the driver transfers an image when using the Microsoft Windows WIA 2.0 driver for scanning or with the Windows WIA 2.0 1394 digital camera driver.
		/// </summary>
		public ImageFormat Format
		{
			get { return wiaImage == null ? format : (ImageFormat)(wiaImage.ComPropertyGet(WiaPropertyTag.Format, typeof(ImageFormat))); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.Format))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.Format, value);
					else
						format = value;
				}
			}
		}

		/// <summary>
		/// Transfer image compression type.
		/// </summary>
		public Compression Compression
		{
			get { return wiaImage == null ? compression : (Compression)(wiaImage.ComPropertyGet(WiaPropertyTag.Compression, typeof(Compression))); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.Compression))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.Compression, value);
					else
						compression = value;
				}
			}
		}

		/// <summary>
		/// Type of media with which the image to be transferred is associated.
		/// </summary>
		public MediaType MediaType
		{
			get { return wiaImage == null ? mediaType : (MediaType)(wiaImage.ComPropertyGet(WiaPropertyTag.MediaType, typeof(MediaType))); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.MediaType))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.MediaType, value);
					else
						mediaType = value;
				}
			}
		}

		/// <summary>
		/// Image format to use when transferring images to the AE in the packed pixel mode (TYMED_FILE, TYMED_CALLBACK).
		/// </summary>
		public Planar Planar
		{
			get { return wiaImage == null ? planar : (Planar)(wiaImage.ComPropertyGet(WiaPropertyTag.Planar, typeof(Planar))); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.Planar))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.Planar, value);
					else
						planar = value;
				}
			}
		}

		/// <summary>
		/// Current device control value that indicates the type of document that is currently being processed.
		/// </summary>
		public CurrentIntent CurrentIntent
		{
			// Read from the device when attached. The currentIntent field default applies only
			// while wiaImage is null.
			get { return wiaImage == null ? currentIntent : (CurrentIntent)(wiaImage.ComPropertyGet(WiaPropertyTag.CurrentIntent, typeof(CurrentIntent))); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.CurrentIntent))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.CurrentIntent, value);
					else
						currentIntent = value;
				}
			}
		}

		/// <summary>
		/// Indicates the horizontal pixel density to use for the image acquisition.
		/// </summary>
		public int HorizontalResolution
		{
			get { return wiaImage == null ? horizontalResolution : (int)wiaImage.ComPropertyGet(WiaPropertyTag.HorizontalResolution, null); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.HorizontalResolution))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.HorizontalResolution, value);
					else
						horizontalResolution = value;
				}
			}
		}

		/// <summary>
		/// Indicates the vertical pixel density to use for the image acquisition.
		/// </summary>
		public int VerticalResolution
		{
			get { return wiaImage == null ? verticalResolution : (int)wiaImage.ComPropertyGet(WiaPropertyTag.VerticalResolution, null); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.VerticalResolution))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.VerticalResolution, value);
					else
						verticalResolution = value;
				}
			}
		}

		/// <summary>
		/// The horizontal start position of the acquired image on the glass.
		/// </summary>
		public int HorizontalStartPosition
		{
			// Start position and extent together describe the scan area. Each is written on its
			// own, so a device receives them one at a time in the order the caller assigns them.
			get { return wiaImage == null ? horizontalStartPosition : (int)wiaImage.ComPropertyGet(WiaPropertyTag.HorizontalStartPosition, null); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.HorizontalStartPosition))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.HorizontalStartPosition, value);
					else
						horizontalStartPosition = value;
				}
			}
		}

		/// <summary>
		/// Number of lines that the scanner must pass over before the desired data begins.
		/// </summary>
		public int VerticalStartPosition
		{
			get { return wiaImage == null ? verticalStartPosition : (int)wiaImage.ComPropertyGet(WiaPropertyTag.VerticalStartPosition, null); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.VerticalStartPosition))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.VerticalStartPosition, value);
					else
						verticalStartPosition = value;
				}
			}
		}

		/// <summary>
		/// Horizontal size of the region to scan or capture.
		/// </summary>
		public int HorizontalExtent
		{
			get { return wiaImage == null ? horizontalExtent : (int)wiaImage.ComPropertyGet(WiaPropertyTag.HorizontalExtent, null); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.HorizontalExtent))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.HorizontalExtent, value);
					else
						horizontalExtent = value;
				}
			}
		}

		/// <summary>
		/// Vertical size of the scanning region, in pixels.
		/// </summary>
		public int VerticalExtent
		{
			get { return wiaImage == null ? verticalExtent : (int)wiaImage.ComPropertyGet(WiaPropertyTag.VerticalExtent, null); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.VerticalExtent))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.VerticalExtent, value);
					else
						verticalExtent = value;
				}
			}
		}

		/// <summary>
		/// Indicates how to interpret the data in the buffer, that is, whether the data is an RGB image, a black and white image, an array of indices, or a color space description.
		/// </summary>
		public PhotometricInterpretation PhotometricInterpretation
		{
			get { return wiaImage == null ? photometricInterpretation : (PhotometricInterpretation)(wiaImage.ComPropertyGet(WiaPropertyTag.PhotometricInterpretation, typeof(PhotometricInterpretation))); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.PhotometricInterpretation))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.PhotometricInterpretation, value);
					else
						photometricInterpretation = value;
				}
			}
		}

		/// <summary>
		/// Brightness adjust to the scanned image.
		/// </summary>
		public int Brightness
		{
			get { return wiaImage == null ? brightness : (int)wiaImage.ComPropertyGet(WiaPropertyTag.Brightness, null); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.Brightness))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.Brightness, value);
					else
						brightness = value;
				}
			}
		}

		/// <summary>
		/// Contrast adjust to the scanned image.
		/// </summary>
		public int Contrast
		{
			get { return wiaImage == null ? contrast : (int)wiaImage.ComPropertyGet(WiaPropertyTag.Contrast, null); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.Contrast))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.Contrast, value);
					else
						contrast = value;
				}
			}
		}

		/// <summary>
		/// Indicates the orientation of the scanned image.
		/// </summary>
		public OrientationAndRotation Orientation
		{
			get { return wiaImage == null ? orientation : (OrientationAndRotation)(wiaImage.ComPropertyGet(WiaPropertyTag.Orientation, typeof(OrientationAndRotation))); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.Orientation))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.Orientation, value);
					else
						orientation = value;
				}
			}
		}

		/// <summary>
		/// Indicates the rotation of the scanned image.
		/// </summary>
		public OrientationAndRotation Rotation
		{
			get { return wiaImage == null ? rotation : (OrientationAndRotation)(wiaImage.ComPropertyGet(WiaPropertyTag.Rotation, typeof(OrientationAndRotation))); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.Rotation))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.Rotation, value);
					else
						rotation = value;
				}
			}
		}

		/// <summary>
		/// Contrast threshold adjust to the scanned image (For black and white mode).
		/// </summary>
		public int Threshold
		{
			get { return wiaImage == null ? threshold : (int)wiaImage.ComPropertyGet(WiaPropertyTag.Threshold, null); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.Threshold))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.Threshold, value);
					else
						threshold = value;
				}
			}
		}

		/// <summary>
		/// X direction for deskew processing.
		/// </summary>
		public int DeskewX
		{
			get { return wiaImage == null ? deskewX : (int)wiaImage.ComPropertyGet(WiaPropertyTag.DeskewX, null); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.DeskewX))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.DeskewX, value);
					else
						deskewX = value;
				}
			}
		}

		/// <summary>
		/// Y direction for deskew processing.
		/// </summary>
		public int DeskewY
		{
			get { return wiaImage == null ? deskewY : (int)wiaImage.ComPropertyGet(WiaPropertyTag.DeskewY, null); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.DeskewY))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.DeskewY, value);
					else
						deskewY = value;
				}
			}
		}

		/// <summary>
		/// Contains the scanner's image segmentation setting.
		/// </summary>
		public SegmentationFilter Segmentation
		{
			get { return wiaImage == null ? segmentation : (SegmentationFilter)(wiaImage.ComPropertyGet(WiaPropertyTag.Segmentation, typeof(SegmentationFilter))); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.Segmentation))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.Segmentation, value);
					else
						segmentation = value;
				}
			}
		}

		/// <summary>
		/// How the mini-driver should process documents that are presented to the device.
		/// </summary>
		public DocumentHandlingSelect DocumentHandlingSelect
		{
			get { return wiaImage == null ? documentHandlingSelect : (DocumentHandlingSelect)(wiaImage.ComPropertyGet(WiaPropertyTag.DocumentHandlingSelect, typeof(DocumentHandlingSelect))); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.DocumentHandlingSelect))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.DocumentHandlingSelect, value);
					else
						documentHandlingSelect = value;
				}
			}
		}

		/// <summary>
		/// Should be used to select only the first Page a one page doc is the selected
		/// Number of pages that the feeder will take in one refill of the tray
		/// </summary>
		public int Pages
		{
			get { return wiaImage == null ? pages : (int)wiaImage.ComPropertyGet(WiaPropertyTag.Pages, null); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.Pages))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.Pages, value);
					else
						pages = value;
				}
			}
		}

		/// <summary>
		/// This property indicates page size selection. WIA Service will write the size of the largest page (in mm) supported by the device.
		/// </summary>
		public PageSize PageSize
		{
			// PageSize.Letter from the field initializer is returned only while no device item is
			// attached.
			get { return wiaImage == null ? pageSize : (PageSize)(wiaImage.ComPropertyGet(WiaPropertyTag.PageSize, typeof(PageSize))); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.PageSize))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.PageSize, value);
					else
						pageSize = value;
				}
			}
		}

		/// <summary>
		/// This property indicates the film scan media being scanned.
		/// </summary>
		public FilmScanMode FilmScanMode
		{
			get { return wiaImage == null ? filmScanMode : (FilmScanMode)(wiaImage.ComPropertyGet(WiaPropertyTag.FilmScanMode, typeof(FilmScanMode))); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.FilmScanMode))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.FilmScanMode, value);
					else
						filmScanMode = value;
				}
			}
		}

		/// <summary>
		/// This property indicates the lamp setting on the scanner.
		/// </summary>
		public Lamp Lamp
		{
			get { return wiaImage == null ? lamp : (Lamp)(wiaImage.ComPropertyGet(WiaPropertyTag.Lamp, typeof(Lamp))); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.Lamp))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.Lamp, value);
					else
						lamp = value;
				}
			}
		}

		/// <summary>
		/// Number of minutes before the scanner turns off its lamp automatically.
		/// </summary>
		public int AutoOff
		{
			get { return wiaImage == null ? autoOff : (int)wiaImage.ComPropertyGet(WiaPropertyTag.AutoOff, null); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.AutoOff))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.AutoOff, value);
					else
						autoOff = value;
				}
			}
		}

		/// <summary>
		/// This property indicates if an acquired image is to be de-skewed.
		/// </summary>
		public AutoDeskew AutoDeskew
		{
			get { return wiaImage == null ? autoDeskew : (AutoDeskew)(wiaImage.ComPropertyGet(WiaPropertyTag.AutoDeskew, typeof(AutoDeskew))); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.AutoDeskew))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.AutoDeskew, value);
					else
						autoDeskew = value;
				}
			}
		}

		/// <summary>
		/// This property indicates the resampling rate along the X axis.
		/// </summary>
		public int HorizontalScaling
		{
			get { return wiaImage == null ? horizontalScaling : (int)wiaImage.ComPropertyGet(WiaPropertyTag.HorizontalScaling, null); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.HorizontalScaling))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.HorizontalScaling, value);
					else
						horizontalScaling = value;
				}
			}
		}

		/// <summary>
		/// This property indicates the resampling rate along the Y axis.
		/// </summary>
		public int VerticalScaling
		{
			get { return wiaImage == null ? verticalScaling : (int)wiaImage.ComPropertyGet(WiaPropertyTag.VerticalScaling, null); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.VerticalScaling))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.VerticalScaling, value);
					else
						verticalScaling = value;
				}
			}
		}

		/// <summary>
		/// This property indicates which film node to scan in a film scanner's controller.
		/// </summary>
		public string FilmNodeName
		{
			get { return wiaImage == null ? filmNodeName : (string)wiaImage.ComPropertyGet(WiaPropertyTag.FilmNodeName, null); }
			set
			{ 
				if (!ReadOnly(WiaPropertyTag.FilmNodeName))
				{
					if (wiaImage != null)
						wiaImage.ComPropertySet(WiaPropertyTag.FilmNodeName, value);
					else
						filmNodeName = value;
				}
			}
		}
		#endregion

		#endregion

		/// <summary>
		/// The argument is stored in itemPropertiesCanBeRead, which ReadOnly consults. Internal, so
		/// only this assembly creates instances.
		/// </summary>
		internal ImageSettings(bool readOnly)
		{
			itemPropertiesCanBeRead = readOnly;
		}

		#region 函数
		/// <summary>
		/// Decides whether a setter must drop its assignment. The answer comes from the
		/// ReadOnlyAttribute on the public property whose name equals propName. The tag passed by
		/// each setter must therefore be the same string as the property name. If they differ,
		/// GetProperty finds nothing and the property is treated as writable.
		/// </summary>
		bool ReadOnly(string propName)
		{
			// These two early checks run before any reflection and return false without looking at
			// the attribute.
			if (IsReadOnly)
				return false;
			if (!itemPropertiesCanBeRead)
				return false;

			// A null or empty name skips the lookup and ends at the final false, so the property
			// counts as writable.
			if (!string.IsNullOrEmpty(propName))
			{
				// GetProperty matches public instance and static properties by exact,
				// case-sensitive name on the runtime type. A derived type that hides the property
				// with new can make this lookup throw AmbiguousMatchException.
				var pi = this.GetType().GetProperty(propName);
				if (pi != null)
				{
					// The false argument excludes inherited attributes, so an override in a
					// derived class without its own attribute is treated as writable.
					object[] attrs = pi.GetCustomAttributes(typeof(System.ComponentModel.ReadOnlyAttribute), false);
					// GetCustomAttributes returns an empty array rather than null when nothing
					// matches, so the length test decides. With several matches only the first
					// counts, though ReadOnlyAttribute allows just one per member.
					if (attrs != null)
						if (attrs.Length > 0)
							return (attrs[0] as System.ComponentModel.ReadOnlyAttribute).IsReadOnly;
				}
			}
			// Default when no name is given, no property matches, or no attribute is present: the
			// setter goes ahead.
			return false;
		}
		#endregion
	}
}
