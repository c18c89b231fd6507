using System.ComponentModel;

namespace CyraNia.WPF.Imaging.Annotations
{
    /// <summary>
    /// The font of a text or stamp annotation: a view of the engine annotation's font (it reads and
    /// writes the engine font it is given), after 035's Silverlight ICFont.
    /// </summary>
    public class ICFont
    {
        private CyraNia.Imaging.Annotations.ICFont native = new CyraNia.Imaging.Annotations.ICFont();

        [Description("Get or sets the font family name."), Category("ICFont")]
        public string FontFamily
        {
            get { return native.FontFamily; }
            set { native.FontFamily = value; }
        }

        [Description("Get or sets the font size."), Category("ICFont")]
        public double FontSize
        {
            get { return native.FontSize; }
            set { native.FontSize = value; }
        }

        [Description("Get or sets the font is bold."), Category("ICFont")]
        public bool IsBold
        {
            get { return native.IsBold; }
            set { native.IsBold = value; }
        }

        [Description("Get or sets the font is italic."), Category("ICFont")]
        public bool IsItalic
        {
            get { return native.IsItalic; }
            set { native.IsItalic = value; }
        }

        [Description("Get or sets the font is strikeout."), Category("ICFont")]
        public bool IsStrikeout
        {
            get { return native.IsStrikeout; }
            set { native.IsStrikeout = value; }
        }

        [Description("Get or sets the font is underline."), Category("ICFont")]
        public bool IsUnderline
        {
            get { return native.IsUnderline; }
            set { native.IsUnderline = value; }
        }

        /// <summary>
        /// Makes this font the view of the engine font (null keeps the current one).
        /// </summary>
        internal void CopyFrom(CyraNia.Imaging.Annotations.ICFont font)
        {
            if (font != null)
                native = font;
        }

        internal void fg(CyraNia.Imaging.Annotations.ICFont font)
        {
            CopyFrom(font);
        }

        internal CyraNia.Imaging.Annotations.ICFont fg()
        {
            return native;
        }

        /// <summary>
        /// Equal to an engine font or a font with the same family, size and styles.
        /// </summary>
        public override bool Equals(object obj)
        {
            CyraNia.Imaging.Annotations.ICFont other = obj is ICFont ? ((ICFont)obj).native : obj as CyraNia.Imaging.Annotations.ICFont;
            return other != null && other.FontFamily == FontFamily && other.FontSize == FontSize && other.IsBold == IsBold
                && other.IsItalic == IsItalic && other.IsStrikeout == IsStrikeout && other.IsUnderline == IsUnderline;
        }

        public override int GetHashCode()
        {
            return (FontFamily ?? string.Empty).GetHashCode() ^ FontSize.GetHashCode();
        }
    }
}
