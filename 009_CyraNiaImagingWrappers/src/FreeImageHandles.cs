using System;
using System.Runtime.InteropServices;
using static NativeMethods;

namespace CyraNia.Imaging.Wrappers
{
    /// <summary>
    /// A FreeImage bitmap handle (FIBITMAP*), as FreeImageWrapper hands it out and takes it back.
    /// </summary>
    public unsafe class FIBitmap
    {
        internal FIBITMAP* data;

        internal FIBitmap(FIBITMAP* data)
        {
            this.data = data;
        }

        internal FIBITMAP* ToPointer()
        {
            return data;
        }
    }

    /// <summary>
    /// A FreeImage multi-page bitmap handle (FIMULTIBITMAP*).
    /// </summary>
    public unsafe class FIMultiBitmap
    {
        internal FIMULTIBITMAP* data;

        internal FIMultiBitmap(FIMULTIBITMAP* data)
        {
            this.data = data;
        }

        internal FIMULTIBITMAP* ToPointer()
        {
            return data;
        }
    }

    /// <summary>
    /// A FreeImage metadata tag handle (FITAG*).
    /// </summary>
    public unsafe class FITag
    {
        internal FITAG* data;

        internal FITag(FITAG* data)
        {
            this.data = data;
        }

        internal FITAG* ToPointer()
        {
            return data;
        }
    }

    /// <summary>
    /// A FreeImage metadata search handle (FIMETADATA*).
    /// </summary>
    public unsafe class FIMetadata
    {
        internal FIMETADATA* data;

        internal FIMetadata(FIMETADATA* data)
        {
            this.data = data;
        }

        internal FIMETADATA* ToPointer()
        {
            return data;
        }
    }

    /// <summary>
    /// One palette or background colour. It lives in a native RGBQUAD, so FreeImage can read and
    /// write it through ToPointer.
    /// </summary>
    public unsafe class RgbQuad
    {
        private readonly tagRGBQUAD* data = (tagRGBQUAD*)Marshal.AllocHGlobal(sizeof(tagRGBQUAD));

        public RgbQuad()
        {
            *data = default(tagRGBQUAD);
        }

        ~RgbQuad()
        {
            Marshal.FreeHGlobal((IntPtr)data);
        }

        public byte rgbRed { get { return data->rgbRed; } set { data->rgbRed = value; } }

        public byte rgbGreen { get { return data->rgbGreen; } set { data->rgbGreen = value; } }

        public byte rgbBlue { get { return data->rgbBlue; } set { data->rgbBlue = value; } }

        public byte rgbReserved { get { return data->rgbReserved; } set { data->rgbReserved = value; } }

        internal tagRGBQUAD* ToPointer()
        {
            return data;
        }
    }

    /// <summary>
    /// A copy of a bitmap's palette, one RgbQuad per colour.
    /// </summary>
    public unsafe class Palette
    {
        public RgbQuad[] data;

        private IntPtr native;

        /// <summary>
        /// A full 256-colour palette of black, the reserve palette that ConvertColorDepth hands to
        /// ColorQuantizeEx (FreeImage reads as many entries from it as are reserved).
        /// </summary>
        public Palette() : this(null, 256)
        {
        }

        internal Palette(tagRGBQUAD* palette, uint count)
        {
            data = new RgbQuad[count];
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = new RgbQuad();
                if (palette != null)
                {
                    *data[i].ToPointer() = palette[i];
                }
            }
        }

        ~Palette()
        {
            Marshal.FreeHGlobal(native);
        }

        /// <summary>
        /// Writes the colours into a native palette of at least as many entries.
        /// </summary>
        internal void ToRGBQUAD(tagRGBQUAD* palette)
        {
            for (int i = 0; i < data.Length; i++)
            {
                palette[i] = *data[i].ToPointer();
            }
        }

        /// <summary>
        /// The colours as a native array, which stays valid as long as this palette.
        /// </summary>
        internal tagRGBQUAD* ToRGBQUAD()
        {
            if (native == IntPtr.Zero)
            {
                native = Marshal.AllocHGlobal(Math.Max(1, data.Length) * sizeof(tagRGBQUAD));
            }
            ToRGBQUAD((tagRGBQUAD*)native);
            return (tagRGBQUAD*)native;
        }
    }
}
