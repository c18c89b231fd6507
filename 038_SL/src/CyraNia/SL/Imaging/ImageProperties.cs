namespace CyraNia.SL.Imaging
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// Wraps the loaded image file's properties for a property grid, as PageProperties does for a
    /// page; every property reads from the wrapped object.
    /// </summary>
    public class ImageProperties : IDisposable
    {
        private CyraNia.Imaging.Contracts.ICImageFileProperties mData;

        public ImageProperties(CyraNia.Imaging.Contracts.ICImageFileProperties ImageFileProperties)
        {
            this.mData = ImageFileProperties;
        }

        [DescriptionAttribute("Image file path.")]
        [CategoryAttribute("Image File Properties")]
        [ReadOnlyAttribute(true)]
        public string ImageFilePath
        {
            get
            {
                return (this.mData.ImageFilePath);
            }
        }

        [DescriptionAttribute("Image file directory.")]
        [CategoryAttribute("Image File Properties")]
        [ReadOnlyAttribute(true)]
        public string ImageFileDirectory
        {
            get
            {
                return (this.mData.ImageFileDirectory);
            }
        }

        [DescriptionAttribute("Image file name.")]
        [CategoryAttribute("Image File Properties")]
        [ReadOnlyAttribute(true)]
        public string ImageFileName
        {
            get
            {
                return (this.mData.ImageFileName);
            }
        }

        [DescriptionAttribute("Image file extension.")]
        [CategoryAttribute("Image File Properties")]
        [ReadOnlyAttribute(true)]
        public string ImageFileExtension
        {
            get
            {
                return (this.mData.ImageFileExtension);
            }
        }

        [DescriptionAttribute("Image file size in bytes.")]
        [CategoryAttribute("Image File Properties")]
        [ReadOnlyAttribute(true)]
        public long ImageFileSize
        {
            get
            {
                return (this.mData.ImageFileSize);
            }
        }

        [DescriptionAttribute("Image file format.")]
        [CategoryAttribute("Image File Properties")]
        [ReadOnlyAttribute(true)]
        public CyraNia.Shared.Common.ICImageFormat ImageFileFormat
        {
            get
            {
                return (this.mData.ImageFileFormat);
            }
        }

        /// <summary>
        /// Drops the wrapped object.
        /// </summary>
        public void Dispose()
        {
            this.mData = null;
        }
    }
}
