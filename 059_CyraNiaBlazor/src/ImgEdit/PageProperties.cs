using CyraNia.Blazor.Common; 
using System.ComponentModel;

namespace CyraNia.Blazor.ImgEdit
{
    /// <summary>
    /// The PageProperties object is used to define each page of a multipage image with its properties like: Width, Height, XResolution, YResolution, BitsPerSample, SamplesPerPixel, Compression, PhotometricInterpretation.
    /// </summary>
    /// <remarks>The page properties provide an information per page (frame) of a multipage image file.
    /// Some of the fields are read-only which is depending on image type and decoder codec,
    /// the user can freely modify the Compression and the PhotometricInterpretation <br />
    /// Take note that editing a page properties object is not part of the page or image file editing.<br />
    /// Based on the PageProperties (Compression and PhotometricInterpretation) the save algorithm will
    /// perform special handling on the image information data.<br />
    /// When you modify values that would be part of the TIFF image Compression or PhotometricInterpretation
    /// TAG information, then the library will consider such modification during the save operation and as a
    /// result the saved image data will match with the expected API definition of the image.<br />
    /// You will have to use the cyrania or the image tools to do the proper edits with all actions you
    /// need to perform on the image, but after all - you need to use the Save method of the library and save the image.<br />
    /// Examples:<br />
    ///    Image.Page.Width: 1024<br />
    ///    Image.Page.Height: 680<br />
    ///    Image.Page.XResolution: 96<br />
    ///    Image.Page.YResolution: 96<br />
    ///    Image.Page.BitsPerSample: 24<br />
    ///    Image.Page.SamplesPerPixel: 3<br />
    ///    Image.Page.Compression: CCITT T6 fax compression<br />
    ///    Image.Page.PhotometricInterpretation: RGB Color<br />
    /// </remarks>
    public class PageProperties
    {
        #region Theory of Operation.

        /// <summary>
        /// Used to determine relevant imaging parameters based on current image file page information.
        /// </summary>
        /// <remarks>
        /// The PageProperties object can be used in the OnAfterImageLoad, OnLoadError, OnAfterSave or OnAfterImageSelectedAsync events as an argument event
        /// which will provide clear view about the page information.
        /// </remarks>
        public PageProperties() { }

        #endregion

        #region Public Properties.

        /// <summary>
        /// Width through SamplesPerPixel are ReadOnly(true) and never appear in ToString. Only
        /// Compression and PhotometricInterpretation do.
        /// </summary>
        [DescriptionAttribute("Image page width value in pixels.")]
        [CategoryAttribute("Image Page Properties")]
        [ReadOnlyAttribute(true)]
        public int Width
        {
            get { return this.width; }
            set { this.width = value; }
        }

        [DescriptionAttribute("Image page height value in pixels.")]
        [CategoryAttribute("Image Page Properties")]
        [ReadOnlyAttribute(true)]
        public int Height
        {
            get { return this.height; }
            set { this.height = value; }
        }

        [DescriptionAttribute("Image page horizontal resolution.")]
        [CategoryAttribute("Image Page Properties")]
        [ReadOnlyAttribute(true)]
        public double XResolution
        {
            get { return this.xResolution; }
            set { this.xResolution = value; }
        }

        [DescriptionAttribute("Image page vertical resolution.")]
        [CategoryAttribute("Image Page Properties")]
        [ReadOnlyAttribute(true)]
        public double YResolution
        {
            get { return this.yResolution; }
            set { this.yResolution = value; }
        }

        [DescriptionAttribute("Image page bits per sample.")]
        [CategoryAttribute("Image Page Properties")]
        [ReadOnlyAttribute(true)]
        public int BitsPerSample
        {
            get { return this.bitsPerSample; }
            set { this.bitsPerSample = value; }
        }

        [DescriptionAttribute("Image page samples per pixel.")]
        [CategoryAttribute("Image Page Properties")]
        [ReadOnlyAttribute(true)]
        public int SamplesPerPixel
        {
            get { return this.samplesPerPixel; }
            set { this.samplesPerPixel = value; }
        }

        /// <summary>
        /// One of the two writable page values. The class remarks say the save step uses it when it
        /// writes TIFF compression.
        /// </summary>
        [DescriptionAttribute("Image page compression.")]
        [CategoryAttribute("Image Page Properties")]
        [ReadOnlyAttribute(false)]
        public ICPritaRiaression Compression
        {
            get { return this.compression; }
            set { this.compression = value; }
        }

        /// <summary>
        /// The second writable page value. Together with Compression, it is the only thing ToString
        /// reports.
        /// </summary>
        [DescriptionAttribute("Image page photometric interpretation.")]
        [CategoryAttribute("Image Page Properties")]
        [ReadOnlyAttribute(false)]
        public ICImagePhotometricInterpretation PhotometricInterpretation
        {
            get { return this.photometricInterpretation; }
            set { this.photometricInterpretation = value; }
        }
        #endregion

        #region Private Member Variables.

        private int width;
        private int height;
        private double xResolution;
        private double yResolution;
        private int bitsPerSample;
        private int samplesPerPixel;
        private ICPritaRiaression compression;
        private ICImagePhotometricInterpretation photometricInterpretation;

        #endregion

        /// <summary>
        /// Provide all the page properties as string.
        /// </summary>
        /// <returns>All the property values as string.</returns>
        /// <remarks>
        /// The read-only properties will not be part of the generated string.
        /// </remarks>
        public override string ToString()
        {
            // Builds "Name=Value" lines from the writable properties only, in the order
            // TypeDescriptor returns them.
            string result = "";
            // Exceptions are swallowed, so the caller can get a partial list without being told.
            try
            {
                foreach (PropertyDescriptor descriptor in TypeDescriptor.GetProperties(this))
                {
                    string propName = descriptor.Name;
                    ReadOnlyAttribute isReadOnly = descriptor.Attributes[typeof(ReadOnlyAttribute)] as ReadOnlyAttribute;
                    // Width, Height, resolutions and sample counts fail this test because they are
                    // marked ReadOnly(true).
                    if (null == isReadOnly || !(isReadOnly.IsReadOnly))
                    {
                        object val = descriptor.GetValue(this);
                        // Enum values are printed by name, for example
                        // "Compression=X\r\nPhotometricInterpretation=Y" before the last line
                        // break is trimmed.
                        result += (string.Format("{0}={1}", propName, val) + "\r\n");
                    }
                }
            }
            catch { }
            // Drops the final "\r\n" so the result has no trailing empty line.
            if (result.Length > 3)
                result = result.Substring(0, result.Length - 2);
            return result;
        }
    }
}
