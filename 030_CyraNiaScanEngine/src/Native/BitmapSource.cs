using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace CyraNia.ScanEngine
{
    /// <summary>
    /// A page as the source hands it over: a DIB (BITMAPINFOHEADER, palette, rows) in a memory
    /// handle of the manager, from a native transfer; or the rows of a memory transfer. Dispose
    /// frees the handle.
    /// </summary>
    public sealed class BitmapSource : IDisposable
    {
        private IntPtr m_DibHandle;

        public BitmapSource(IntPtr dibHandle)
        {
            m_DibHandle = dibHandle;
        }

        /// <summary>
        /// Copies the DIB into a new Bitmap with its palette and resolution.
        /// </summary>
        public Bitmap ConvertDib()
        {
            IntPtr dib = DsmMemory.Lock(m_DibHandle);
            try
            {
                int headerSize = Marshal.ReadInt32(dib, 0);
                int width = Marshal.ReadInt32(dib, 4);
                int height = Marshal.ReadInt32(dib, 8);
                int bits = Marshal.ReadInt16(dib, 14);
                int xPelsPerMeter = Marshal.ReadInt32(dib, 24);
                int yPelsPerMeter = Marshal.ReadInt32(dib, 28);
                int colors = Marshal.ReadInt32(dib, 32);
                if (colors == 0 && bits <= 8)
                    colors = 1 << bits;

                int stride = (width * bits + 31) / 32 * 4;
                int rows = Math.Abs(height);
                byte[] pixels = new byte[stride * rows];
                Marshal.Copy(IntPtr.Add(dib, headerSize + colors * 4), pixels, 0, pixels.Length);

                Color[] palette = new Color[colors];
                for (int i = 0; i < colors; i++)
                {
                    int quad = Marshal.ReadInt32(dib, headerSize + i * 4);
                    palette[i] = Color.FromArgb(255, (quad >> 16) & 0xFF, (quad >> 8) & 0xFF, quad & 0xFF);
                }

                Bitmap bitmap = CreateBitmap(width, rows, bits, palette, pixels, 0, stride, height > 0, false);
                if (xPelsPerMeter > 0 && yPelsPerMeter > 0)
                    bitmap.SetResolution(xPelsPerMeter * 0.0254f, yPelsPerMeter * 0.0254f);
                return bitmap;
            }
            finally
            {
                DsmMemory.Unlock(m_DibHandle);
            }
        }

        /// <summary>
        /// Builds the page of a memory transfer from its uncompressed rows, which start after the
        /// 512 bytes kept free at the front of buffer; null when the data is not plain rows.
        /// </summary>
        public static Bitmap ConvertDib(ImageMemoryXfer transfer, ImageInfo imageInfo, byte[] buffer, int readBytes)
        {
            if (buffer == null || imageInfo.Compression != 0 || imageInfo.ImageWidth <= 0)
                return null;
            int bits = imageInfo.BitsPerPixel;
            int stride = transfer.BytesPerRow > 0 ? (int)transfer.BytesPerRow : (imageInfo.ImageWidth * bits + 7) / 8;
            int rows = imageInfo.ImageLength > 0 ? imageInfo.ImageLength : readBytes / stride;
            if (stride * rows > readBytes)
                return null;

            Color[] palette = null;
            if (bits == 1)
                palette = new Color[] { Color.Black, Color.White };
            else if (bits == 8)
            {
                palette = new Color[256];
                for (int i = 0; i < 256; i++)
                    palette[i] = Color.FromArgb(255, i, i, i);
            }
            Bitmap bitmap = CreateBitmap(imageInfo.ImageWidth, rows, bits, palette, buffer, 512, stride, false, bits == 24);
            if (imageInfo.XResolution.Floating > 0 && imageInfo.YResolution.Floating > 0)
                bitmap.SetResolution(imageInfo.XResolution.Floating, imageInfo.YResolution.Floating);
            return bitmap;
        }

        private static Bitmap CreateBitmap(int width, int rows, int bits, Color[] palette, byte[] pixels, int offset, int stride, bool bottomUp, bool rgbOrder)
        {
            PixelFormat format;
            switch (bits)
            {
                case 1: format = PixelFormat.Format1bppIndexed; break;
                case 4: format = PixelFormat.Format4bppIndexed; break;
                case 8: format = PixelFormat.Format8bppIndexed; break;
                case 32: format = PixelFormat.Format32bppRgb; break;
                default: format = PixelFormat.Format24bppRgb; break;
            }
            Bitmap bitmap = new Bitmap(width, rows, format);
            if (palette != null && palette.Length > 0)
            {
                ColorPalette colorPalette = bitmap.Palette;
                for (int i = 0; i < palette.Length && i < colorPalette.Entries.Length; i++)
                    colorPalette.Entries[i] = palette[i];
                bitmap.Palette = colorPalette;
            }
            BitmapData data = bitmap.LockBits(new Rectangle(0, 0, width, rows), ImageLockMode.WriteOnly, format);
            try
            {
                int count = Math.Min(stride, data.Stride);
                byte[] row = new byte[count];
                for (int y = 0; y < rows; y++)
                {
                    Buffer.BlockCopy(pixels, offset + (bottomUp ? rows - 1 - y : y) * stride, row, 0, count);
                    if (rgbOrder)
                        for (int x = 0; x + 2 < count; x += 3)
                        {
                            byte red = row[x];
                            row[x] = row[x + 2];
                            row[x + 2] = red;
                        }
                    Marshal.Copy(row, 0, IntPtr.Add(data.Scan0, y * data.Stride), count);
                }
            }
            finally
            {
                bitmap.UnlockBits(data);
            }
            return bitmap;
        }

        public void Dispose()
        {
            if (m_DibHandle != IntPtr.Zero)
            {
                DsmMemory.Free(m_DibHandle);
                m_DibHandle = IntPtr.Zero;
            }
        }
    }
}
