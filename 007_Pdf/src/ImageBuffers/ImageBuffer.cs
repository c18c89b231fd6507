/*
 * Holds an image's pixel size alongside optional text, raw bytes, source path and encoded bytes.
 * Size comes either from explicit width and height or from decoding an image with System.Drawing
 * from a file path, a byte array or a stream. The static From methods only forward to the matching
 * constructor. Dispose drops the references to the held strings and arrays.
 */
using System;
using System.Drawing;
using System.IO;

namespace ImageBuffers
{
	internal class ImageBuffer : IDisposable
	{
		private Size size;

		private string textContent;

		private byte[] imageData;

		private string sourcePath;

		private byte[] encodedData;

		public Size Size
		{
			get
			{
				return size;
			}
			set
			{
				size = value;
			}
		}

		internal string GetTextContent()
		{
			return textContent;
		}

		internal void SetTextContent(string newValue)
		{
			textContent = newValue;
		}

		internal byte[] GetImageData()
		{
			return imageData;
		}

		internal void SetImageData(byte[] newValue)
		{
			imageData = newValue;
		}

		internal string GetSourcePath()
		{
			return sourcePath;
		}

		internal void SetSourcePath(string newValue)
		{
			sourcePath = newValue;
		}

		public byte[] GetEncodedData()
		{
			return encodedData;
		}

		public void SetEncodedData(byte[] newValue)
		{
			encodedData = newValue;
		}

		internal ImageBuffer()
		{
		}

		internal ImageBuffer(int width, int height)
		{
			size = new Size(width, height);
			// Records the dimensions as text, so a 640 by 480 buffer gets "640_480".
			textContent = width + "_" + height;
		}

		internal ImageBuffer(string path)
		{
			// A null or empty path skips decoding and leaves size at its default of zero by zero.
			if (!string.IsNullOrEmpty(path))
			{
				using (Image image = Image.FromFile(path))
				{
					size = image.Size;
				}
			}
		}

		internal ImageBuffer(byte[] imageBytes)
		{
			if (imageBytes != null)
			{
				using (MemoryStream memoryStreamObject = new MemoryStream(imageBytes))
				{
					// The size is read inside the using block because the decoded image depends on
					// the memory stream still being open.
					size = Image.FromStream(memoryStreamObject).Size;
				}
			}
		}

		internal ImageBuffer(Stream stream)
		{
			// Image.FromStream throws ArgumentException for data it cannot decode; that case is
			// caught and size stays zero, while other exceptions propagate.
			try
			{
				if (stream != null && stream.CanRead)
				{
					using (Image image = Image.FromStream(stream))
					{
						size = image.Size;
					}
				}
			}
			catch (ArgumentException)
			{
			}
		}

		internal void LoadText(string text)
		{
		}

		internal void LoadBytes(byte[] bytes)
		{
		}

		internal void LoadStream(Stream stream)
		{
		}

		public void Dispose()
		{
			textContent = null;
			sourcePath = null;
			imageData = null;
			encodedData = null;
			GC.SuppressFinalize(this);
		}

		public static ImageBuffer FromPath(string path)
		{
			return new ImageBuffer(path);
		}

		public static ImageBuffer FromBytes(byte[] imageBytes)
		{
			return new ImageBuffer(imageBytes);
		}

		public static ImageBuffer FromStream(Stream stream)
		{
			return new ImageBuffer(stream);
		}
	}
}
