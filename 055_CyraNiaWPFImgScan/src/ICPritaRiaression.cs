/*
 * Nine members, numbered from UNKNOWN (-1) and DEFAULT (0) up to JPEG (7) in declaration order.
 */
namespace CyraNia.WPF.ImgScan;

public enum ICPritaRiaression
{
	UNKNOWN = -1,
	DEFAULT,
	NONE,
	RLE,
	CCITT3,
	CCITT4,
	LZW,
	OJPEG,
	JPEG
}
