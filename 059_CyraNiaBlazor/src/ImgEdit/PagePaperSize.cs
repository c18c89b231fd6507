using System.ComponentModel;

namespace CyraNia.Blazor.ImgEdit
{
    /// <summary>
    /// The PagePaperSize object is used to define each page of a multipage image with its page paper size implementation: PaperInchesX, PaperInchesY, PaperName, PaperCmX, PaperCmY.
    /// </summary>
    /// <remarks>
    /// The PagePaperSize object is mainly used to store the paper size information of a page inherited from
    /// the scanner settings but as well as a physical data from paper if the image was digitized.
    /// Other use for the paper size data can be in digital faxing where a specific paper size must be provided
    /// with the image, or when working with a multipage image file and a per page paper size must be provided.
    /// The page paper size object.
    /// Image page paper size implementation is provided by a page paper size object, this object has all the page
    /// information on paper size: PaperInchesX, PaperInchesY, PaperName, PaperCmX, PaperCmY.<br />
    ///  - PaperInchesX: Image page X paper inches information. <br />
    ///  - PaperInchesY: Image page Y paper inches information.<br />
    ///  - PaperName: Image page paper name information.<br />
    ///  - PaperCmX: Image page X paper centimeters information.<br />
    ///  - PaperCmY: Image page Y paper centimeters informationp<br />
    /// All the paper .size data fields are read-only and can be access using the image.page.papersize object
    /// Examples:<br />
    /// Image.Page.PaperSize.PaperInchesX: 8.267716575<br />
    /// Image.Page.PaperSize.PaperInchesY: 11.69291306<br />
    /// Image.Page.PaperSize.PaperName: ISO A4<br />
    /// Image.Page.PaperSize.PaperCmX: 21<br />
    /// Image.Page.PaperSize.PaperCmY: 29.7<br />
    /// </remarks>
    public class PagePaperSize
    {
        #region Theory of Operation.

        /// <summary>
        /// Used to determine relevant imaging parameters based on current image file page paper size information.
        /// </summary>
        /// <remarks>
        /// The image.page.papersize object can be used in the OnAfterImageLoad, OnLoadError, OnAfterSave or OnAfterImageSelectedAsync events as an argument event
        /// which will provide clear view about the page image paper size.
        /// </remarks>
        public PagePaperSize() { }

        #endregion

        #region Public Properties.

        /// <summary>
        /// Every paper size property is ReadOnly(true), so none of them appears in ToString.
        /// </summary>
        [DescriptionAttribute("Image page X paper inches information.")]
        [CategoryAttribute("Image Page Paper Information")]
        [ReadOnlyAttribute(true)]
        public double PaperInchesX
        {
            get { return this.paperInchesX; }
            set { this.paperInchesX = value; }
        }

        [DescriptionAttribute("Image page Y paper inches information.")]
        [CategoryAttribute("Image Page Paper Information")]
        [ReadOnlyAttribute(true)]
        public double PaperInchesY
        {
            get { return this.paperInchesY; }
            set { this.paperInchesY = value; }
        }

        [DescriptionAttribute("Image page paper name information.")]
        [CategoryAttribute("Image Page Paper Information")]
        [ReadOnlyAttribute(true)]
        public string PaperName
        {
            get { return this.paperName; }
            set { this.paperName = value; }
        }

        /// <summary>
        /// The centimetre and inch values are stored separately and are not derived from each other
        /// here. Setting one does not update the other.
        /// </summary>
        [DescriptionAttribute("Image page X paper centimeters information.")]
        [CategoryAttribute("Image Page Paper Information")]
        [ReadOnlyAttribute(true)]
        public double PaperCmX
        {
            get { return this.paperCmX; }
            set { this.paperCmX = value; }
        }

        [DescriptionAttribute("Image page Y paper centimeters information.")]
        [CategoryAttribute("Image Page Paper Information")]
        [ReadOnlyAttribute(true)]
        public double PaperCmY
        {
            get { return this.paperCmY; }
            set { this.paperCmY = value; }
        }
        #endregion

        #region Private Member Variables.

        private double paperInchesX;
        private double paperInchesY;
        private string paperName;
        private double paperCmX;
        private double paperCmY;

        #endregion

        /// <summary>
        /// Provide all the page paper size information as string.
        /// </summary>
        /// <returns>All the property values as string.</returns>
        /// <remarks>
        /// The read-only properties will not be part of the generated string.
        /// </remarks>
        public override string ToString()
        {
            // Because every property is read-only, this method returns an empty string as the
            // class stands.
            string result = "";
            // Exceptions are swallowed, and the partial result is returned.
            try
            {
                foreach (PropertyDescriptor descriptor in TypeDescriptor.GetProperties(this))
                {
                    string propName = descriptor.Name;
                    ReadOnlyAttribute isReadOnly = descriptor.Attributes[typeof(ReadOnlyAttribute)] as ReadOnlyAttribute;
                    // Only properties with ReadOnly(false) or no ReadOnlyAttribute pass this test.
                    if (null == isReadOnly || !(isReadOnly.IsReadOnly))
                    {
                        object val = descriptor.GetValue(this);
                        result += (string.Format("{0}={1}", propName, val) + "\r\n");
                    }
                }
            }
            catch { }
            // Trims the trailing "\r\n". It never runs while every property is read-only.
            if (result.Length > 3)
                result = result.Substring(0, result.Length - 2);
            return result;
        }
    }
}
