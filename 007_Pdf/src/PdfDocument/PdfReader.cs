/*
 * Holds the state for reading a PDF: an image manager, a source given as a path or bytes, a
 * parser, a cached writer and encryption flags. Page counting goes through the cached writer when
 * one is set; otherwise it builds a temporary mco over the memory stream or the path and disposes
 * it afterwards. Permission, page size and bookmark queries go to the parser when one exists and
 * fall back to 0, SizeF.Empty or null otherwise. Dispose releases the container, the security
 * settings and the parser, then blanks the path and password strings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using ane;
using atz;
using aya;
using CyraNia.Imaging;
using CyraNia.Imaging.Plugins;
using Pdf.Writing;

namespace PdfDocument
{
	internal class PdfReader : IDisposable
	{
		private Container container;

		private ICPDFParser parser;

		private string sourcePath;

		private Stream sourceStream;

		private byte[] sourceBytes;

		private MemoryStream memoryStream;

		private string password;

		private string ownerPassword;

		private SecuritySettings securitySettings;

		private ObjectWriter writer;

		private bool isEncrypted;

		private bool hasOwnerPassword;

		private ICImageManager imageManager;

		internal int PDFPermissions
		{
			get
			{
				// Zero is returned whenever no parser is set.
				int num = 0;
				if (parser != null)
				{
					num = parser.PDFPermissions;
				}
				return num;
			}
		}

		internal PdfReader(ICImageManager icimageManager)
		{
			SetImageManager(icimageManager);
		}

		/// <summary>
		/// Uses the assembly's display string as the source path and marks the reader encrypted
		/// without an owner password, so IsPasswordProtected then depends on the parser's
		/// UserAccessPermissions; the method returns true in every case.
		/// </summary>
		private bool InitializeFromAssembly(Assembly assemblyObject)
		{
			sourcePath = assemblyObject.ToString();
			SetEncrypted(true);
			SetOwnerPassword(false);
			return true;
		}

		/// <summary>
		/// Keeps the image manager and the bytes, which are also wrapped in a memory stream for
		/// page counting.
		/// </summary>
		internal PdfReader(ICImageManager icimageManager, byte[] imageBytes)
		{
			SetImageManager(icimageManager);
			sourceBytes = imageBytes;
			// Only a non-null array gets a memory stream, and GetPageCount checks both fields
			// before choosing the stream route.
			memoryStream = (imageBytes != null) ? new MemoryStream(imageBytes) : null;
		}

		internal PdfReader(ICImageManager icimageManager, byte[] imageBytes, string password)
		{
			SetImageManager(icimageManager);
			sourceBytes = imageBytes;
			memoryStream = (imageBytes != null) ? new MemoryStream(imageBytes) : null;
		}

		internal PdfReader(ICImageManager icimageManager, Stream streamObject)
		{
			SetImageManager(icimageManager);
		}

		internal PdfReader(ICImageManager icimageManager, Stream streamObject, string password)
		{
			SetImageManager(icimageManager);
		}

		internal int GetPageCount()
		{
			// Stays -1 only if no branch assigns it, though both branches do.
			int fullPageCount = -1;
			ObjectWriter pageWriter;
			if ((pageWriter = writer) == null)
			{
				// With no cached writer, a reader built from bytes counts pages over its memory
				// stream; a reader without bytes falls back to the source path, so a path must be
				// set for that case.
				pageWriter = (sourceBytes != null && memoryStream != null) ? new mco(GetImageManager(), memoryStream) : new mco(GetImageManager(), sourcePath);
				fullPageCount = pageWriter.FullPageCount;
				((IDisposable)pageWriter).Dispose();
			}
			else
			{
				fullPageCount = pageWriter.FullPageCount;
			}
			return fullPageCount;
		}

		internal bool IsEncrypted()
		{
			return isEncrypted;
		}

		private void SetEncrypted(bool isLossless)
		{
			isEncrypted = isLossless;
		}

		internal bool HasOwnerPassword()
		{
			return hasOwnerPassword;
		}

		private void SetOwnerPassword(bool collectGraphicObjects)
		{
			hasOwnerPassword = collectGraphicObjects;
		}

		internal bool IsPasswordProtected()
		{
			// True only when the reader is encrypted, has no owner password, has a parser and the
			// parser reports UserAccessPermissions; for example, the flags set by
			// InitializeFromAssembly (encrypted, no owner password) pass the first two checks.
			bool result = false;
			if (IsEncrypted() && !HasOwnerPassword() && parser != null)
			{
				result = parser.UserAccessPermissions;
			}
			return result;
		}

		internal ICImageManager GetImageManager()
		{
			// A default manager is created on first use when none was supplied, including when a
			// constructor received null; later calls return that same instance.
			if (imageManager == null)
			{
				imageManager = new ICImageManager();
			}
			return imageManager;
		}

		private void SetImageManager(ICImageManager newValue)
		{
			imageManager = newValue;
		}

		private static Tuple<float, float, float> GetRegionMetrics(FontDictionaryBase fontDictionary, string rect, int category, int threshold)
		{
			return null;
		}

		internal string[] GetAttachmentNames()
		{
			return null;
		}

		internal Hashtable GetDocumentInfo()
		{
			return null;
		}

		private List<string> GetPageLines(int page)
		{
			return null;
		}

		internal ArrayList GetBookmarks()
		{
			((!IsEncrypted() || HasOwnerPassword() || parser == null) ? null : parser.GraphicsPaths)?.Clear();
			// GraphicsPaths is cleared only for an encrypted reader without an owner password that
			// has a parser; the result is the parser's GraphicObjects, or null when there is no
			// parser.
			return parser?.GraphicObjects;
		}

		internal byte[] ReadRawRange(int page, int imageConvertFormat)
		{
			return null;
		}

		internal byte[] GetPageData(int page)
		{
			return null;
		}

		internal static byte[] DecodeStreamBytes(byte[] bitmapBytesJBIG2, int colorMode)
		{
			return null;
		}

		internal static byte[] CopyBytes(byte[] bitmapBytesJBIG2)
		{
			return null;
		}

		internal static byte[] ReadFileBytes(string jBIG2DecodedBytes)
		{
			return null;
		}

		internal static byte[] BitmapToBytes(Bitmap bitmap, ImageFormat imageFormat, long compression = 80L, string saveOptions = "")
		{
			return null;
		}

		internal static byte[] ExtractImageBytes(byte[] bitmapBytes, int imageConvertFormat, int compression, int colorMode, string saveOptions = "")
		{
			return null;
		}

		internal static byte[] ExportPageImageBytes(byte[] bitmapBytesJPEG2000, int imageConvertFormat, int compression, int colorMode, string saveOptions = "")
		{
			return null;
		}

		internal byte[] GetPageBytes()
		{
			// Returns the same array reference that was passed to the constructor, not a copy.
			return sourceBytes;
		}

		internal byte[] RenderPageToBytes(float resizeWidth, float resizeHeight)
		{
			return null;
		}

		internal Bitmap GetBitmap(int page, int dpi, bool extractImages = true)
		{
			return null;
		}

		internal string GetPageText(int page)
		{
			return null;
		}

		internal SizeF GetPageSize(int page)
		{
			if (parser == null)
			{
				// Without a parser every page reports SizeF.Empty instead of throwing.
				return SizeF.Empty;
			}
			return parser.GetPageSize(page);
		}

		internal IEnumerable EnumerateAnnotations(int page)
		{
			return null;
		}

		internal void SaveToFile(FileStream fileStreamObject, int pageNumber = 0)
		{
		}

		internal void Optimize(int pageNumber = 0)
		{
		}

		internal void SetRotation(int page)
		{
		}

		internal byte[] ExportImageBytes(byte[] bitmapBytes, string watermarkText, int imageConvertFormat, bool resizeToFit, bool createClone = true)
		{
			return null;
		}

		internal void SaveImageFile(string sourcefile, string targetPath, int imageConvertFormat, bool resizeToFit, bool createClone = true)
		{
		}

		internal void SaveImageSequence(string sourcefile, string targetPath, string obfuscateText, int imageConvertFormat, bool resizeToFit, bool createClone = true)
		{
		}

		internal void LoadFromBytes(byte[] bitmapBytes)
		{
		}

		internal void SaveBitmap(string filePath, Bitmap bitmapObject, ImageFormat outFormat)
		{
		}

		internal void WriteBytesToFile(string targetPath, byte[] sourceBytes)
		{
		}

		internal void SaveBitmapPage(string filePath, int page, Bitmap bitmapObject, ImageFormat outFormat)
		{
		}

		internal byte[] GetDocumentBytes()
		{
			return null;
		}

		public void Dispose()
		{
			// Each owned object is released and its field set to null, so a second Dispose call
			// skips the releases already done.
			if (container != null)
			{
				container.Dispose();
				container = null;
			}
			if (securitySettings != null)
			{
				securitySettings.Dispose();
				securitySettings = null;
			}
			if (parser != null)
			{
				parser.ClearResources();
				parser = null;
			}
			if (sourcePath != null)
			{
				// The path is only overwritten when it was set, so a null path stays null.
				sourcePath = string.Empty;
			}
			ownerPassword = string.Empty;
			password = string.Empty;
			// The stream reference is dropped here without being disposed.
			sourceStream = null;
			GC.SuppressFinalize(this);
		}
	}
}
