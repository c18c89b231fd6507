using System.Drawing;

namespace CyraNia.Win32.Imaging.Annotations
{
    /// <summary>
    /// Public properties read and write only through the native CyraNia.Imaging.Annotations.ICFont
    /// held in _font.
    /// </summary>
    public class ICFont
    {
        #region m_class

        /// <summary>
        /// Set by the family and size constructor, otherwise null until InitializeICFont is called.
        /// Every public property reads through GetNativeFont(), so before that call they throw
        /// NullReferenceException.
        /// </summary>
        CyraNia.Imaging.Annotations.ICFont _font;
        #endregion
        #region m_var

        string _FontFamaily = "Arial";
        double _FontSize = 11;
        #endregion


        #region c

        internal ICFont()
        {

        }

        internal ICFont(string FontFamaily, double FontSize)
        {
            _FontFamaily = FontFamaily;
            _FontSize = FontSize;
            _font = new CyraNia.Imaging.Annotations.ICFont { FontFamily = FontFamaily, FontSize = FontSize };
        }
        #endregion
        #region g_method

        internal CyraNia.Imaging.Annotations.ICFont GetNativeFont()
        {
            return this._font;
        }

        internal void InitializeICFont(CyraNia.Imaging.Annotations.ICFont font)
        {
            this._font = font;
        }
        #endregion
        #region s_method

        /// <summary>
        /// Get or sets the font family name.
        /// </summary>
        [System.ComponentModel.Description("Get or sets the font family name.")]
        [System.ComponentModel.Category("ICFont")]
        public string FontFamily
        {
            get
            {
                return GetNativeFont().FontFamily;
            }
            set
            {
                GetNativeFont().FontFamily = value;
            }
        }

        /// <summary>
        /// Get or sets the font is bold.
        /// </summary>
        [System.ComponentModel.Description("Get or sets the font is bold.")]
        [System.ComponentModel.Category("ICFont")]
        public bool IsBold
        {
            get
            {
                return GetNativeFont().IsBold;
            }
            set
            {
                GetNativeFont().IsBold = value;
            }
        }

        /// <summary>
        /// Get or sets the font is italic.
        /// </summary>
        [System.ComponentModel.Description("Get or sets the font is italic.")]
        [System.ComponentModel.Category("ICFont")]
        public bool IsItalic
        {
            get
            {
                return GetNativeFont().IsItalic;
            }
            set
            {
                GetNativeFont().IsItalic = value;
            }
        }

        /// <summary>
        /// Get or sets the font is strikeout.
        /// </summary>
        [System.ComponentModel.Description("Get or sets the font is strikeout.")]
        [System.ComponentModel.Category("ICFont")]
        public bool IsStrikeout
        {
            get
            {
                return GetNativeFont().IsStrikeout;
            }
            set
            {
                GetNativeFont().IsStrikeout = value;
            }
        }


        /// <summary>
        /// Get or sets the font is underline.
        /// </summary>
        [System.ComponentModel.Description("Get or sets the font is underline.")]
        [System.ComponentModel.Category("ICFont")]
        public bool IsUnderline
        {
            get
            {
                return GetNativeFont().IsUnderline;
            }
            set
            {
                GetNativeFont().IsUnderline = value;
            }
        }

        /// <summary>
        /// Get or sets the font size.
        /// </summary>
        [System.ComponentModel.Description("Get or sets the font size.")]
        [System.ComponentModel.Category("ICFont")]
        public double FontSize
        {
            get
            {
                return GetNativeFont().FontSize;
            }
            set
            {
                GetNativeFont().FontSize = value;
            }
        }
        #endregion
        #region __method

        /// <summary>
        /// Creates a font measured in pixels rather than points, so FontSize * scale is the pixel
        /// size at the current zoom. Size 11 at scale 2.0 gives a 22-pixel font. The Font
        /// constructor throws ArgumentException when that product is zero or negative, for example
        /// at scale 0. The caller owns the returned Font and must dispose it.
        /// </summary>
        internal System.Drawing.Font InnerGetRealFont(double scale)
        {
            System.Drawing.FontStyle style = System.Drawing.FontStyle.Regular;
            // Bold is assigned rather than OR-ed because style still holds Regular (0) at this
            // point. The later flags must use |= so that Bold is kept.
            if (IsBold)
                style = FontStyle.Bold;

            if (IsItalic)
                style |= FontStyle.Italic;

            if (IsUnderline)
                style |= FontStyle.Underline;

            if (IsStrikeout)
                style |= FontStyle.Strikeout;

            return new Font(FontFamily, (float)(FontSize * scale), style, GraphicsUnit.Pixel);
        }

        /// <summary>
        /// Scale 1 means FontSize maps one-to-one to pixels.
        /// </summary>
        internal System.Drawing.Font InnerTextFont()
        {
            return InnerGetRealFont(1);
        }
        #endregion
    }
}
