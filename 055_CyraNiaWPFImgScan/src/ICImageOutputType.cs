/*
 * Seven image output kinds, numbered 0 to 6 in declaration order.
 */
namespace CyraNia.WPF.ImgScan;

public enum ICImageOutputType
{
	File,
	ByteArray,
	MemoryStream,
	Base64,
	Bitmap,
	FTP,
	Database
}
