/*
 * PNG options: DEFAULT, BESTSPEED and BESTCOMPRESSION lie between 1 and 9, while NOCOMPRESSION and
 * INTERLACED are the bits 0x100 and 0x200.
 */
namespace CyraNia.WPF.ImgScan;

public enum ICPNGImageFlags
{
	DEFAULT = 6,
	BESTSPEED = 1,
	BESTCOMPRESSION = 9,
	NOCOMPRESSION = 0x100,
	INTERLACED = 0x200
}
