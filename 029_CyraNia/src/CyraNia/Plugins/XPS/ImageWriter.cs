/*
 * Renders one page of a paginated document into encoded image bytes. WriteImage builds a WPF
 * encoder for the requested format, and RenderPageToBitmap draws the page at a DPI that is either
 * given or derived from a target pixel size. Rendering is retried through out-of-memory errors.
 * GetFileExtension asks the same encoders for their codec's extension and caches it per format.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xaml;

using CyraNia.Plugins.XPS.Shared;

namespace CyraNia.Plugins.XPS
{
	internal static class ImageWriter
	{
		/// <summary>
		/// Keyed by format only, so whichever useFullTiffExtension value arrives first for a format
		/// is what later calls get.
		/// </summary>
		private static readonly Dictionary<ImageType, string> s_FileExtensions =
			new Dictionary<ImageType, string>();

		private static BitmapEncoder CreateEncoder(ImageType format, ImageOptions options)
		{
			if (options == null)
				options = ImageOptions.s_Default;

			switch (format)
			{
				case ImageType.Png:
					return new PngBitmapEncoder();
				case ImageType.Jpeg:
					return new JpegBitmapEncoder 
					{
						QualityLevel = options.m_Quality
					};
				case ImageType.Tiff:
					return new TiffBitmapEncoder 
					{
						Compression = (System.Windows.Media.Imaging.TiffCompressOption) options.m_TiffCompression
					};
				case ImageType.Bmp:
					return new BmpBitmapEncoder();
				case ImageType.Gif:
					return new GifBitmapEncoder();
			}
			throw new Exception(string.Empty);
		}

		internal static string GetFileExtension(ImageType format, bool useFullTiffExtension)
		{
			//check not to enumerate each time
			if (!s_FileExtensions.TryGetValue(format, out string ext))
			{
				// Takes the first entry of the codec's comma-separated extension list; when the
				// flag is set, a result longer than four characters loses its next-to-last
				// character.
				ext = CreateEncoder(format, ImageOptions.s_Default).CodecInfo
					.FileExtensions.Split(new[] {','})[0];

				if (useFullTiffExtension)
				{
					if (ext.Length > 4)
						ext = ext.Remove(ext.Length - 2, 1);
				}

				s_FileExtensions[format] = ext;
			}

			return ext;
		}

		internal static byte[] WriteImage(DocumentPaginator docPaginator, int pageNum, ImageEncodeInfo encodeInfo, Action<byte[]> reporter)
		{
			byte[] buff = null;
			BitmapEncoder encoder = CreateEncoder(encodeInfo.ImageType, encodeInfo.ImageOptions);
			
			using (MemoryStream ms = new MemoryStream())
			{
				encoder.Frames.Add(BitmapFrame.Create(RenderPageToBitmap(docPaginator, pageNum, encodeInfo)));
				encoder.Save(ms);

				buff = ms.ToArray();

				reporter?.Invoke(buff);
			}
			return buff;
		}

		private static RenderTargetBitmap RenderPageToBitmap(DocumentPaginator docPaginator, int pageNum, ImageEncodeInfo encodeInfo)
		{
			double dpi = encodeInfo.DpiResolution;
			bool isLandscape(int i) => i > 0;

			System.Drawing.Size outRes = encodeInfo.OutputResolution.GetValueOrDefault();
			bool scaleToSize = !outRes.IsEmpty;

			void applyResolution(int limitValue, double paginatorLength)
			{
				// Gives the pixels per inch that make the page length fill limitValue pixels,
				// since page sizes are in 1/96-inch units: a 1056-unit tall page with a 600-pixel
				// limit gives 600/1056*96 ≈ 54.5.
				dpi = limitValue / paginatorLength * 96d;
			}

			try
			{
				using (DocumentPage page = docPaginator.GetPage(pageNum))
				{
					//compute res
					if (scaleToSize)
					{
						// A portrait page fits the target height, unless that height is zero, in
						// which case the width is used; a landscape page fits a positive target
						// width, else the height.
						bool portrait = page.Size.Height >= page.Size.Width;

						if (portrait || !isLandscape(outRes.Width))
							applyResolution(outRes.Height, page.Size.Height);

						if ((!portrait || !isLandscape(outRes.Height)) && isLandscape(outRes.Width))
							applyResolution(outRes.Width, page.Size.Width);
					}

					double scale = dpi / 96d;

					RenderTargetBitmap output = new RenderTargetBitmap(
						(int) Math.Round(page.Size.Width * scale),
						(int) Math.Round(page.Size.Height * scale),
						dpi,
						dpi,
						PixelFormats.Pbgra32);

					return RenderRetryingOnOutOfMemory(page, output);
				}
			}
			catch (XamlParseException pe)
			{
				// Reported page numbers are 1-based.
				throw new ImageParseFailedException(pe.Message, pageNum + 1, pe);
			}
		}

		private static RenderTargetBitmap RenderRetryingOnOutOfMemory(DocumentPage docPage, RenderTargetBitmap renderBmp)
		{
			RenderTargetBitmap rbmp = null;

			for (int ctry = 30; true; )
			{
				try
				{
					renderBmp.Render(docPage.Visual);
					((FixedPage) docPage.Visual).UpdateLayout(); //layout reset

					rbmp = renderBmp;
					break;
				}
				catch (OutOfMemoryException)
				{
					// Rethrows only once ctry passes -300, that is on the 331st consecutive
					// failure, with a one-second wait between attempts.
					if (--ctry < 0 && -ctry > 300)
						throw;

					System.Threading.Thread.Sleep(1000);
				}
			}

			return rbmp;
		}
	}
}
