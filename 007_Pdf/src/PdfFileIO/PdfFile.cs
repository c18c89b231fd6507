/*
 * Declares static helpers that take a stream or an archive path.
 */
using System.IO;

namespace PdfFileIO
{
	internal class PdfFile
	{
		public static string ReadToString(Stream stream)
		{
			return null;
		}

		public static void WriteArchive(string arcPath, FileStream stream)
		{
		}
	}
}
