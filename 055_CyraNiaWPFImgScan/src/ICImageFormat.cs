/*
 * Image formats from UNKNOWN (-1) through PFM (32), then PDF, XPS and WMF at 40 to 42.
 */
namespace CyraNia.WPF.ImgScan;

public enum ICImageFormat
{
	UNKNOWN = -1,
	BMP,
	ICO,
	JPEG,
	JNG,
	KOALA,
	LBM,
	/// <summary>
	/// IFF is set to 5, the same value as LBM, so the two compare equal and MNG continues at 6.
	/// </summary>
	IFF = 5,
	MNG,
	PBM,
	PBMRAW,
	PCD,
	PCX,
	PGM,
	PGMRAW,
	PNG,
	PPM,
	PPMRAW,
	RAS,
	TARGA,
	TIFF,
	WBMP,
	PSD,
	CUT,
	XBM,
	XPM,
	DDS,
	GIF,
	HDR,
	FAXG3,
	SGI,
	EXR,
	J2K,
	JP2,
	PFM,
	PDF = 40,
	XPS,
	WMF
}
