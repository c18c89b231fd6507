using System;
using System.ComponentModel;

namespace CyraNia.Blazor.ImgEdit
{
    /// <summary>
    /// The PageMetadata object is used to define each page of a multipage image with its metadata like: Artist, EquipmentMaker, EquipmentModel, SoftwareUsed, DateTime, DocumentName, PageName, ImageTitle, UserComment.
    /// </summary>
    /// <remarks>The Page Metadata is part of a multipage image file page.
    /// Some of the metadata are static like: DateTimeOriginal, EquipmentMaker, EquipmentModel, some of them are runtime as DocumentName. ImageTitle, UserComment.<br />
    /// Part of the metadata can be modified in runtime and be saved with the image.
    /// you can change the metadata but each possible modification must be done before the save operation of the image.<br />
    /// Take note that editing a pages metadata object is not part of the page or image file editing.<br />
    /// Based on the PageMetadata properties the save algorithm will perform special handling on the image information data.<br />
    /// When you modify values that would be part of the TIFF image metadata information, then the library will consider such
    /// modification during the save operation (but no physical editing on the image will occur) you will still
    /// use the library metadata handling - or use the page tools to do the proper edits with all actions you need to perform
    /// on the image, but after all - you need to use the Save method of the library and save the image.<br />
    /// The page metadata object has all the image page information with all the tags that are part of TIFF Revision 6.0 specification<br />
    /// Examples:<br />
    ///    Image.Page.Metadata.Artist: The address of the library<br />
    ///    Image.Page.Metadata.EquipmentModel: Saver/Pager<br />
    ///    Image.Page.Metadata.SoftwareUsed: Version 16.2.65<br />
    ///    Image.Page.Metadata.DateTimeLastModified: 12/14/2021 8:50:30 AM<br />
    ///    Image.Page.Metadata.DateTimeOriginal: 12/14/2021 8:30:00 AM<br />
    ///    Image.Page.Metadata.DateTimeDigitalized: 12/14/2021 8:25:12 AM<br />
    ///    Image.Page.Metadata.PageName: Metadata test's page 2<br />
    ///    Image.Page.Metadata.ImageDescription: Demo images collected of 2021<br />
    ///    Image.Page.Metadata.ImageTitle: Metadata demo<br />
    ///    Image.Page.Metadata.UserComment: Demo Images<br />
    /// Examples taken from Image.MultiPageMetadata.tif (in Multipage_Image_Metadata demo).
    /// </remarks>
    public class PageMetadata
    {
        #region Theory of Operation.

        /// <summary>
        /// Used to determine relevant imaging parameters based on current image file page Metadata information.
        /// </summary>
        /// <remarks>
        /// The PageMetadata object can be used in the OnAfterImageLoad, OnLoadError, OnAfterSave or OnAfterImageSelectedAsync events as an argument event
        /// which will provide clear view about the page image meta data.
        /// </remarks>
        public PageMetadata() { }

        #endregion

        #region Public Properties.

        /// <summary>
        /// Every metadata property is ReadOnly(false), so all of them appear in ToString. Setting
        /// one to true would hide it from that output.
        /// </summary>
        [DescriptionAttribute("Image page artist information.")]
        [CategoryAttribute("Image Metadata")]
        [ReadOnlyAttribute(false)]
        public string Artist
        {
            get { return this.artist; }
            set { this.artist = value; }
        }

        [DescriptionAttribute("Image page equipment maker information.")]
        [CategoryAttribute("Image Metadata")]
        [ReadOnlyAttribute(false)]
        public string EquipmentMaker
        {
            get { return this.equipmentMaker; }
            set { this.equipmentMaker = value; }
        }

        [DescriptionAttribute("Image page equipment model information.")]
        [CategoryAttribute("Image Metadata")]
        [ReadOnlyAttribute(false)]
        public string EquipmentModel
        {
            get { return this.equipmentModel; }
            set { this.equipmentModel = value; }
        }

        [DescriptionAttribute("Image page used software information.")]
        [CategoryAttribute("Image Metadata")]
        [ReadOnlyAttribute(false)]
        public string SoftwareUsed
        {
            get { return this.softwareUsed; }
            set { this.softwareUsed = value; }
        }

        /// <summary>
        /// A DateTime that was never set holds DateTime.MinValue, and ToString prints it as a date,
        /// never as empty.
        /// </summary>
        [DescriptionAttribute("Image page last modified date time information.")]
        [CategoryAttribute("Image Metadata")]
        [ReadOnlyAttribute(false)]
        public DateTime DateTimeLastModified
        {
            get { return this.dateTimeLastModified; }
            set { this.dateTimeLastModified = value; }
        }

        [DescriptionAttribute("Image page original date time information.")]
        [CategoryAttribute("Image Metadata")]
        [ReadOnlyAttribute(false)]
        public DateTime DateTimeOriginal
        {
            get { return this.dateTimeOriginal; }
            set { this.dateTimeOriginal = value; }
        }

        [DescriptionAttribute("Image page digitalized date time information.")]
        [CategoryAttribute("Image Metadata")]
        [ReadOnlyAttribute(false)]
        public DateTime DateTimeDigitalized
        {
            get { return this.dateTimeDigitalized; }
            set { this.dateTimeDigitalized = value; }
        }

        [DescriptionAttribute("Image page title information.")]
        [CategoryAttribute("Image Metadata")]
        [ReadOnlyAttribute(false)]
        public string ImageTitle
        {
            get { return this.imageTitle; }
            set { this.imageTitle = value; }
        }

        [DescriptionAttribute("Image page comment information.")]
        [CategoryAttribute("Image Metadata")]
        [ReadOnlyAttribute(false)]
        public string UserComment
        {
            get { return this.userComment; }
            set { this.userComment = value; }
        }

        [DescriptionAttribute("Image page description information.")]
        [CategoryAttribute("Image Metadata")]
        [ReadOnlyAttribute(false)]
        public string ImageDescription
        {
            get { return this.imageDescription; }
            set { this.imageDescription = value; }
        }

        [DescriptionAttribute("Image page copyright information.")]
        [CategoryAttribute("Image Metadata")]
        [ReadOnlyAttribute(false)]
        public string ImageCopyright
        {
            get { return this.imageCopyright; }
            set { this.imageCopyright = value; }
        }

        [DescriptionAttribute("Image page document name information.")]
        [CategoryAttribute("Image Metadata")]
        [ReadOnlyAttribute(false)]
        public string DocumentName
        {
            get { return this.documentName; }
            set { this.documentName = value; }
        }

        [DescriptionAttribute("Image page name information.")]
        [CategoryAttribute("Image Metadata")]
        [ReadOnlyAttribute(false)]
        public string PageName
        {
            get { return this.pageName; }
            set { this.pageName = value; }
        }
        #endregion

        #region Private Member Variables.

        private string artist;
        private string equipmentMaker;
        private string equipmentModel;
        private string softwareUsed;
        private DateTime dateTimeLastModified;
        private DateTime dateTimeOriginal;
        private DateTime dateTimeDigitalized;
        private string imageTitle;
        private string userComment;
        private string imageDescription;
        private string imageCopyright;
        private string documentName;
        private string pageName;

        #endregion

        /// <summary>
        /// Provide all the page metadata as string.
        /// </summary>
        /// <returns>All the property values as string.</returns>
        /// <remarks>
        /// The read-only properties will not be part of the generated string.
        /// </remarks>
        public override string ToString()
        {
            // Lists all thirteen metadata properties as "Name=Value" lines separated by "\r\n".
            string result = "";
            // Errors are swallowed, and whatever was built before the failure is returned.
            try
            {
                foreach (PropertyDescriptor descriptor in TypeDescriptor.GetProperties(this))
                {
                    string propName = descriptor.Name;
                    ReadOnlyAttribute isReadOnly = descriptor.Attributes[typeof(ReadOnlyAttribute)] as ReadOnlyAttribute;
                    // A property without the attribute is treated as writable and listed.
                    if (null == isReadOnly || !(isReadOnly.IsReadOnly))
                    {
                        object val = descriptor.GetValue(this);
                        // Unset strings print as "Artist=". Dates follow the current culture
                        // format, so the text changes with the machine's locale.
                        result += (string.Format("{0}={1}", propName, val) + "\r\n");
                    }
                }
            }
            catch { }
            // Removes the trailing line break after the last entry.
            if (result.Length > 3)
                result = result.Substring(0, result.Length - 2);
            return result;
        }
    }
}
