using CyraNia.Blazor.Common;
using System.ComponentModel;


namespace CyraNia.Blazor.ImgEdit
{
    /// <summary>
    /// The ImageProperties object is used to provide image file properties like: ImageFilePath, ImageFileDirectory, ImageFileName, ImageFileExtension, ImageFileSize and ImageFileFormat.
    /// </summary>
    /// <remarks>The image file properties object is generated as an event arguments and returned to the OnAfterImageLoad() event callback.even defined in the ICImageEditor component.
    /// Usually the Image File Properties are read-only and they only provide the changes, so Image File Size can change after editing the image because the size
    /// of the file can be modified after editing and saving the image.<br />
    /// This object can be used to create some image file information before loading the image; based on this, important image properties can be read before loading the image.<br />
    /// Take note: Only the file properties can be defined.<br />
    /// Examples:<br />
    /// Image.FilePath: c:\path\image.jpg<br />
    /// Image.FileDirectory: c:\path\<br />
    /// Image.FileName: image.jpg<br />
    /// Image.FileExtension: .jpg<br />
    /// Image.FileSize: 50879 .. 49.687KB<br />
    /// Image.FileFormat: Jpeg<br />
    /// </remarks>
    public class ImageProperties
    {
        #region Theory of Operation.

        /// <summary>
        /// Used to determine relevant imaging parameters based on current image file information.
        /// </summary>
        /// <remarks>
        /// The ImageProperties object can be used in the OnAfterImageLoad OnLoadError, OnAfterSave or OnAfterImageSelectedAsync events as an argument event
        /// which will provide clear view about the image properties.
        /// </remarks>
        public ImageProperties() { }

        #endregion

        #region Public Properties.

        /// <summary>
        /// Marking a property ReadOnly(true) removes it from ToString, so changing these attributes
        /// changes that output.
        /// </summary>
        [DescriptionAttribute("Image file path information.")]
        [CategoryAttribute("Image Properties")]
        [ReadOnlyAttribute(true)]
        public string ImageFilePath
        {
            get { return this.imageFilePath; }
            set { this.imageFilePath = value; }
        }

        [DescriptionAttribute("Image file directory information.")]
        [CategoryAttribute("Image Properties")]
        [ReadOnlyAttribute(true)]
        public string ImageFileDirectory
        {
            get { return this.imageFileDirectory; }
            set { this.imageFileDirectory = value; }
        }

        [DescriptionAttribute("Image file name information.")]
        [CategoryAttribute("Image Properties")]
        [ReadOnlyAttribute(true)]
        public string ImageFileName
        {
            get { return this.imageFileName; }
            set { this.imageFileName = value; }
        }

        [DescriptionAttribute("Image file extension information.")]
        [CategoryAttribute("Image Properties")]
        [ReadOnlyAttribute(true)]
        public string ImageFileExtension
        {
            get { return this.imageFileExtension; }
            set { this.imageFileExtension = value; }
        }

        [DescriptionAttribute("Image file byte size information.")]
        [CategoryAttribute("Image Properties")]
        [ReadOnlyAttribute(true)]
        public long ImageFileSize
        {
            get { return this.imageFileSize; }
            set { this.imageFileSize = value; }
        }

        [DescriptionAttribute("Image file format information.")]
        [CategoryAttribute("Image Properties")]
        [ReadOnlyAttribute(true)]
        public ICImageFormat ImageFileFormat
        {
            get { return this.imageFileFormat; }
            set { this.imageFileFormat = value; }
        }
        #endregion

        #region Private Member Variables.

        private string imageFilePath;
        private string imageFileDirectory;
        private string imageFileName;
        private string imageFileExtension;
        private long imageFileSize;
        private ICImageFormat imageFileFormat;

        #endregion

        /// <summary>
        /// Provide all the image properties as string.
        /// </summary>
        /// <returns>All the property values as string.</returns>
        /// <remarks>
        /// The read-only properties will not be part of the generated string.
        /// </remarks>
        public override string ToString()
        {
            // Every property of this class is marked ReadOnly(true), so the loop adds nothing and
            // an empty string is returned.
            string result = "";
            // A failure in reflection or formatting is swallowed, so a partial or empty string
            // comes back instead of an exception.
            try
            {
                foreach (PropertyDescriptor descriptor in TypeDescriptor.GetProperties(this))
                {
                    string propName = descriptor.Name;
                    // A property with no ReadOnlyAttribute counts as writable and is included.
                    ReadOnlyAttribute isReadOnly = descriptor.Attributes[typeof(ReadOnlyAttribute)] as ReadOnlyAttribute;
                    // Only writable properties are listed, which is the opposite of what the class
                    // remarks suggest about reading these values.
                    if (null == isReadOnly || !(isReadOnly.IsReadOnly))
                    {
                        object val = descriptor.GetValue(this);
                        // string.Format uses the current culture, and a null value prints as an
                        // empty string, giving for example "ImageFileName=".
                        result += (string.Format("{0}={1}", propName, val) + "\r\n");
                    }
                }
            }
            catch { }
            // Removes the trailing "\r\n" from the last entry. Any non-empty result is at least
            // "A=\r\n", so the check holds.
            if (result.Length > 3)
                result = result.Substring(0, result.Length - 2);
            return result;
        }
    }
}
