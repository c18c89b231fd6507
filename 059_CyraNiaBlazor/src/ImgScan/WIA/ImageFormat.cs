/*
 * Lists output image formats as plain indexes 0 to 4, with BMP at 0.
 */
namespace CyraNia.Blazor.ImgScan.WIA
{

	public enum ImageFormat
	{
		wiaFormatBMP = 0,
		wiaFormatGIF = 1,
		wiaFormatJPEG = 2,
		wiaFormatPNG = 3,
		wiaFormatTIFF = 4
	}
}
