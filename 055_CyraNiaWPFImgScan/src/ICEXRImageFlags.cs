/*
 * EXR image flags, each a distinct single bit from 1 up to 0x40.
 */
namespace CyraNia.WPF.ImgScan;

public enum ICEXRImageFlags
{
	EXRFLOAT = 1,
	EXRNONE = 2,
	EXRZIP = 4,
	EXRPIZ = 8,
	EXRPXR24 = 0x10,
	EXRB44 = 0x20,
	EXRLC = 0x40
}
