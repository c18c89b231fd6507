namespace CyraNia.Blazor.Models
{
  /// <summary>
  /// Represents the ICFont Object.
  /// </summary>
  public class ICFont
  {
    string _fontFamily;
    double _fontSize;
    bool _isBold;
    bool _isItalic;
    bool _isStrikeout;
    bool _isUnderline;

    /// <summary>
    /// Get or sets the font family.
    /// </summary>
    public string FontFamily { get => _fontFamily; set => _fontFamily = value; }
    /// <summary>
    /// Get or sets the font is bold.
    /// </summary>
    public bool IsBold { get => _isBold; set => _isBold = value; }
    /// <summary>
    /// Get or sets the font is italic.
    /// </summary>
    public bool IsItalic { get => _isItalic; set => _isItalic = value; }
    /// <summary>
    /// Get or sets the font is strikeout.
    /// </summary>
    public bool IsStrikeout { get => _isStrikeout; set => _isStrikeout = value; }
    /// <summary>
    /// Get or sets the font is underline.
    /// </summary>
    public bool IsUnderline { get => _isUnderline; set => _isUnderline = value; }
    /// <summary>
    /// Get or sets the font size .
    /// </summary>
    public double FontSize { get => _fontSize; set => _fontSize = value; }
    /// <summary>
    /// Initializes a new instance of the <see cref="ICFont"/> class.
    /// </summary>
    public ICFont()
    {
      // New fonts start as Arial at size 11 with every style flag false; the unit of the size is
      // not set here.
      _fontFamily = "Arial";
      _fontSize = 11;
    }
  }
}
