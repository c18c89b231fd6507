namespace CyraNia.Imaging
{
  /// <summary>
  /// Orientation of Exif image
  /// </summary>
  public enum ICImageOrientation
  {
    /// <summary>
    /// row 0 top, col 0 left 
    /// </summary>
    TopLeft = 1,
    /// <summary>
    /// row 0 top, col 0 right
    /// </summary> 
    TopRight = 2,
    /// <summary>
    /// row 0 bottom, col 0 right
    /// </summary>  
    BottomRight = 3,
    /// <summary>
    /// row 0 bottom, col 0 left
    /// </summary>
    BottomLeft = 4,
    /// <summary>
    /// row 0 left, col 0 top
    /// </summary>
    LeftTop = 5,
    /// <summary>
    /// row 0 right, col 0 top
    /// </summary>
    RightTop = 6,
    /// <summary>
    /// row 0 right, col 0 bottom
    /// </summary>
    RightBottom = 7,
    /// <summary>
    /// row 0 left, col 0 bottom.
    /// </summary>  
    LeftBottom = 8,
  }

/// <summary>
/// Data type of Exif image
/// </summary>
public enum ICImageExifDataType
{
/// <summary>
/// An 8-bit unsigned integer
/// </summary>
UnsignedByte = 1,
/// <summary>
/// An 8-bit bytes with last byte null, NULL terminated string
/// </summary>
AsciiString = 2,
/// <summary>
/// A 16-bit unsigned integer
/// </summary>
UnsignedShort = 3,
/// <summary>
/// A 32-bit unsigned integer
/// </summary>
UnsignedLong = 4,
/// <summary>
/// Two LONGs, the first representing the numerator of a fraction, the second the denominator
/// </summary>
UnsignedRational = 5,
/// <summary>
/// An 8 bit signed (2's complement) integer
/// </summary>
SignedByte = 6,
/// <summary>
/// An 8 bit bytes that can take any value depending on the field definition
/// </summary>
Undefined = 7,
/// <summary>
/// A 16 bit (2 -byte) signed (2's complement) integer
/// </summary>
SignedShort = 8,
/// <summary>
/// A 32 bit (4 -byte) signed (2's complement) integer
/// </summary>
SignedLong = 9,
/// <summary>
/// Two SLONGs, the first representing the numerator of a fraction, the second the denominator
/// </summary>
SignedRational = 10,
/// <summary>
/// Single float of 32 bit
/// </summary>
SingleFloat = 11,
/// <summary>
/// Double float of 64 bit
/// </summary>
DoubleFloat = 12,
}


	/// <summary>
	/// Indicates the page type for loaded page
	/// </summary>
	public enum ICImageNewSubfileType 
		{
			/// <summary>
			/// Unknown, When page type value is non-existent
			/// </summary>
			ZERO,
			/// <summary>
			/// The image is a reduced-resolution version of another image in this TIFF dataset
			/// </summary>
			REDUCEDIMAGE,
			/// <summary>
			/// The image is a single page of a multi-page image
			/// </summary>
			PAGE,
			/// <summary>
			/// Indicates that the image defines a transparency mask for another image in this TIFF file.
			/// </summary>
			MASK = 4
		}

	/// <summary>
	/// Pixel data be interpreted.
	/// Actually the value recorded in the Exif file
	/// </summary>
	/// <remarks>
	/// additional definition:
	///
	/// 'RGB'
	/// Color infomation expressed by the combination of the color of R, G, B. Additive 
	/// Color Mixing.
	/// 
	/// 'SEPARATED'
	/// The color expressed by combination of the color of colorant attached to paper like 
	/// CMYK.Subtractive Color Mixing.
	/// 
	/// 'YCBCR'
	/// Color infomation that used to NTSC Color TV.
	/// Y represents brightness(luminance) and CB, CR represents difference between 
	/// brightness and blue light, between brightness and red light, respectively.
	/// 
	/// 'CIELAB'
	/// Color information that adopted color system established by the International 
	/// Commission on Illumination
	/// 
	/// 'ICCLAB'
	/// Quantized value and scale of value of 'CIELAB' has been revised for 
	/// convinience to kepp color data.
	/// Definitive standard of 'ICCLAB' is stipulated by International Color Consortium.
	/// </remarks>
	public enum ICImagePhotometricInterpretation 
		{
			/// <summary>
			/// Unknown for new photometric type
			/// </summary>
			UNKNOWN = -1,

			/// <summary>
			/// The image is so-called grayscale and the minimum-value is associated 
			/// with white. 
			/// Normally, this means that the image processing application is required to 
			/// reverse the data when displaying.
			/// </summary>
			MINISWHITE	=0,

			/// <summary>
			/// The image is so-called grayscale and the minimum-value is associated 
			/// with black.
			/// This means that the image processing application can display 
			/// the data with no reversal.
			/// </summary>
			MINISBLACK	=1,

			/// <summary>
			/// Color infomation expressed by the combination of the color of R, G, B. 
			/// Additive Color Mixing.
			/// </summary>
			RGB			=2,

			/// <summary>
			/// Ordinal Color that specified by index value
			/// </summary>
			PALETTE		=3,

			/// <summary>
			/// Determines whether a specified pixel is transparent.
			/// </summary>
			MASK		=4,

			/// <summary>
			/// The color expressed by combination of the color of colorant attached to 
			/// paper like CMYK.Subtractive Color Mixing.
			/// </summary>
			SEPARATED	=5,

			/// <summary>
			/// Color information that used to NTSC Color TV.
			/// Y represents brightness(luminance) and CB, CR represents difference 
			/// between brightness and blue light, between brightness and red light, 
			/// respectively.
			/// </summary>
			YCBCR		=6,
 
			/// <summary>
			/// Color information that adopted color system established by the 
			/// International Commission on Illumination
			/// </summary>
			CIELAB		=8,

			/// <summary>
			/// Quantized value and scale of value of 'CIELAB' has been revised for 
			/// convinience to kepp color data.
			/// Definitive standard of 'ICCLAB' is stipulated by International Color 
			/// Consortium.
			/// </summary>
			ICCLAB		=9,

			/// <summary>
			/// Adjusted 'ICCLAB' so as to suit CCITT weaponry.
			/// </summary>
			ITULAB		=10,
 
			/// <summary>
			/// LogL encoding
			/// </summary>
			LOGL		=32844,

			/// <summary>
			/// LogLuv encoding
			/// </summary>
			LOGLUV		=32845
	
		}

	/// <summary>
	/// Exposure program that the camera used at the time the picture was taken.
	/// Actually the value recorded in the Exif file
	/// </summary>

	public enum ICImageExposureProgram 
		{
			/// <summary>
			/// Manual mode
			/// </summary>
			Manual		= 1,
			/// <summary>
			/// compensate for the exposure 
			/// </summary>
			Normal
							 ,
			/// <summary>
			/// Mode which changes the shutter speed in order to obtain an suited 
			/// exposure with the aperturee value (F stop value) specified by a user.
			/// </summary>
			AperturePriority,
			/// <summary>
			/// Mode which changes the aperture value in order to obtain an suited 
			/// exposure with the shutter speed specified by a user.
			/// </summary>
			ShutterPriority,
			/// <summary>
			/// It is the slow shutter speed mode that regarded the depth of field.
			/// To use this mode, one can acquire an image of which the background is sharp.
			/// </summary>
			Creative
							,
			/// <summary>
			/// It is the fast shutter speed mode that regarded the action picture.
			/// </summary>
			Action,
			/// <summary>
			/// It is the mode that focus on the background by setting a longer shutter 
			/// speed, and it is suitable for the pictures of worker and company.
			/// </summary>
			Portrait,
			/// <summary>
			/// It is the landscape mode that the scenery such as a landscape photography. 
			/// To use this mode, one can acquire an image of which the background is sharp.
			/// </summary>
			Landscape
		}

	/// <summary>
	/// for Metering Mode 
	/// </summary>
	/// \url http://legacy.exif.org/specifications.html
	public enum ICImageExposureMeteringMode {

		/// <summary>
		/// It is recorded when metering mode is unknown
		/// </summary>
		Mode_Unknown = 0,
		
		/// <summary>
			/// It is recorded when the metering mode is 'Average'
		/// </summary>
		Mode_Average = 1,

		/// <summary>
		/// It is recorded when the metering mode is 'Center-Weighted'
		/// </summary>
		Mode_CenterWeightedAverage = 2,

		/// <summary>
		/// It is recorded when the metering mode is 'Spot'
		/// </summary>
		Mode_Spot = 3,

		/// <summary>
		/// It is recorded when the metering mode is 'Multi-Spot'
		/// </summary>
		Mode_MultiSpot = 4,

		/// <summary>
		/// It is recorded when the metering mode is 'Multi-Segment'
		/// </summary>
		Mode_MultiSegment = 5,

		/// <summary>
		/// It is recorded when the metering mode is 'Partial'
		/// </summary>
		Mode_Partial = 6,

		/// <summary>
		/// It is recorded when the metering mode is 'Other'. 
		/// </summary>
		Mode_Other = 255

	}


	/// <summary>
	/// Light source when shooting.
	/// Actually the value recorded in the Exif file
	/// </summary>
	public enum ICImageLightSource 
		{

			/// <summary>
			/// Reserved value
			/// </summary>
			Unknown		= 0,
			/// <summary> 
			/// Reserved value
			/// </summary>
			Daylight	= 1,
			/// <summary>
			/// Reserved value
			/// </summary>
			Fluorescent	= 2,
			/// <summary>
			/// Reserved value
			/// </summary>
			Tungsten	= 3,
			/// <summary>
			/// Fired 
			/// </summary>
			Flash		= 10,
			/// <summary>
			/// Reserved value
			/// </summary>
			StandardLightA = 17,
			/// <summary>
			/// Reserved value
			/// </summary>
			StandardLightB = 18,
			/// <summary>
			/// Reserved value
			/// </summary>
			StandardLightC = 19,
			/// <summary>
			/// differential dispersion sample light source
			/// </summary>
			D55		= 20,

			/// <summary>
			/// daylight
			/// </summary>
			D65			= 21,

			/// <summary>
			/// Cold blue sky day
			/// </summary>
			D75			= 22,

			/// <summary>
			/// Other light source 
			/// </summary>
			Other		= 255
		}

	/// <summary>
	/// for flash mode
	/// </summary>
	public enum ICImageFlashMode
		{
	
			/// <summary>
			/// no flash fired
			/// </summary>
			NotFired	= 0,
	
			/// <summary>
			///  flash  fired
			/// </summary>
			Fired	= 1,
	
			/// <summary>
			/// flash fired, return was not detected.
			/// </summary>
			FiredButNoStrobeReturned = 0x5,
	
			/// <summary>
			/// flash fired, return detected
			/// </summary>
			FiredAndStrobeReturned = 0x7

		}

	/// <summary>
	/// Load options pertaining to an Exif image
	/// </summary>
	public enum ICImageLoadPageOptions 
		{ 
			/// <summary>
			/// Sets the loading aspect of Exif image optimally for general purposes
			/// </summary>
			Default,
			/// <summary>
			/// WPF is optimal (32 Bit BGRA Image)
			/// </summary>
			WPF,
			/// <summary>
			/// Silverlight is optimal (32 Bit ARGB Image)
			/// </summary>
			Silverlight,
			/// <summary>
			/// Web is optimal (8 Bit Palette GIF Image)
			/// </summary>
			Web,
			/// <summary>
			/// The page image alone (056's thumbnails ask for it; the engine loads every page so)
			/// </summary>
			OnlyImagePage
		}

	/// <summary>
	/// Image management type to management event raising
	/// </summary>
	public enum ICImageManagementType
		{
			/// <summary>
			/// For error checking
			/// </summary>
			None = -1,
		
			/// <summary>
			/// Append new page in server
			/// </summary>
			AppendPage,

			/// <summary>
			/// Insert new page in server
			/// </summary>
			InsertPage,

			/// <summary>
			/// Delete the specific page in server
			/// </summary>
			DeletePage,

			/// <summary>
			/// Move the specific page in server
			/// </summary>
			MovePage
		}

		/// <summary>
		/// Image loading types based on requirement
		/// </summary>
		public enum ICImagePageLoadCache
		{
			/// <summary>
			/// Loading Exif file completely
			/// </summary>
			None,
			/// <summary>
			/// Index loading only
			/// </summary>
			Full,
			/// <summary>
			/// Loading thumbnail page only
			/// </summary>
			OnDemand
		}
}
