using System.ComponentModel;

namespace CyraNia.SL.Imaging.Annotations
{
    /// <summary>
    /// Stores information about font used for drawing annotations.
    /// </summary>
    public class ICFont
    {
        #region Variables
        /// <summary>
        /// Wrapped annotation font that every public property reads and writes; the family and size
        /// constructor creates it, otherwise it stays null until _SetNative is called, so those
        /// properties need it set first.
        /// </summary>
        private CyraNia.Imaging.Annotations.ICFont _font;

        /// <summary>
        /// These defaults are only stored here; the public properties read the wrapped font, not
        /// these fields, so they never show through FontFamily or FontSize.
        /// </summary>
        private string _fontFamily = "Microsoft Sans Serif";
        private double _fontSize = 11;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the ICFont class.
        /// </summary>
        internal ICFont()
        {
        }

        /// <summary>
        /// Initializes a new instance of the ICFont class with the specified family name and size.
        /// </summary>
        /// <param name="familyName">Font family of the new ICFont.</param>
        /// <param name="emSize">Em size (in points) of the new ICFont.</param>
        internal ICFont(string familyName, double emSize)
        {
            _fontFamily = familyName;
            _fontSize = emSize;
            _font = new CyraNia.Imaging.Annotations.ICFont { FontFamily = familyName, FontSize = emSize };
        }
        #endregion

        /// <summary>
        /// Returns the wrapped font as held, possibly null; the public properties call through it
        /// without a null check.
        /// </summary>
        internal CyraNia.Imaging.Annotations.ICFont _GetNative()
        {
            return this._font;
        }

        /// <summary>
        /// Replaces the wrapped font; after this, all property reads and writes go to the new
        /// instance, and no values are copied over from the old one.
        /// </summary>
        internal void _SetNative(CyraNia.Imaging.Annotations.ICFont data)
        {
            this._font = data;

        }

        /// <summary>
        /// Gets or sets the font family name.
        /// </summary>
        [Description("Get or sets the font family name.")]
        [Category("ICFont")]
        public string FontFamily
        {
            get
            {
                return this._GetNative().FontFamily;
            }
            set
            {
                this._GetNative().FontFamily = value;
            }
        }

        /// <summary>
        /// Gets or sets the font is bold.
        /// </summary>
        [Description("Get or sets the font is bold.")]
        [Category("ICFont")]
        public bool IsBold
        {
            get
            {
                return this._GetNative().IsBold;
            }
            set
            {
                this._GetNative().IsBold = value;
            }
        }

        /// <summary>
        /// Gets or sets the font is italic.
        /// </summary>
        [Description("Get or sets the font is italic.")]
        [Category("ICFont")]
        public bool IsItalic
        {
            get
            {
                return this._GetNative().IsItalic;
            }
            set
            {
                this._GetNative().IsItalic = value;
            }
        }

        /// <summary>
        /// Gets or sets the font is strikeout.
        /// </summary>
        [Description("Get or sets the font is strikeout.")]
        [Category("ICFont")]
        public bool IsStrikeout
        {
            get
            {
                return this._GetNative().IsStrikeout;
            }
            set
            {
                this._GetNative().IsStrikeout = value;
            }
        }

        /// <summary>
        /// Gets or sets the font is underline.
        /// </summary>
        [Description("Get or sets the font is underline.")]
        [Category("ICFont")]
        public bool IsUnderline
        {
            get
            {
                return this._GetNative().IsUnderline;
            }
            set
            {
                _GetNative().IsUnderline = value;
            }
        }

        /// <summary>
        /// Gets or sets the font size.
        /// </summary>
        [Description("Get or sets the font size.")]
        [Category("ICFont")]
        public double FontSize
        {
            get
            {
                return this._GetNative().FontSize;
            }
            // Writes go straight to the wrapped font with no range check, so zero or negative
            // sizes pass through unchanged.
            set
            {
                this._GetNative().FontSize = value;

            }
        }

    }
}
