/*
 * JPEG flags where JPEGQUALITY is 0 and every other member is a distinct bit from 0x1000 to
 * 0x40000.
 */
namespace CyraNia.WPF.ImgScan;

public enum ICJPEGImageFlags
{
	JPEGQUALITY = 0,
	JPEGPROGRESSIVE = 0x2000,
	JPEGSUBSAMPLING411 = 0x1000,
	JPEGSUBSAMPLING420 = 0x4000,
	JPEGSUBSAMPLING422 = 0x8000,
	JPEGSUBSAMPLING444 = 0x10000,
	JPEGOPTIMIZE = 0x20000,
	JPEGBASELINE = 0x40000
}
