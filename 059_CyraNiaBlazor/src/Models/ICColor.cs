using System.Drawing;
using System.Text;

namespace CyraNia.Blazor.Models
{
  /// <summary>
  /// Represents the ICColor Object.
  /// </summary>
  public class ICColor
  {
    byte alpha;
    byte red;
    byte green;
    byte blue;
    /// <summary>
    /// Get or sets the alpha.
    /// </summary>
    public byte A {get => alpha; set => alpha = value; }
    /// <summary>
    /// Get or sets the red.
    /// </summary>
    public byte R { get => red; set => red = value; }
    /// <summary>
    /// Get or sets the green.
    /// </summary>
    public byte G { get => green; set => green = value; }
    /// <summary>
    /// Get or sets the blue.
    /// </summary>
    public byte B { get => blue; set => blue = value; }
    /// <summary>
    /// Initializes a new instance of the <see cref="ICColor"/> class.
    /// </summary>
    public ICColor()
    {
      // Opaque by default: a new ICColor is black with alpha 255, and HexColor reads "#FF000000".
      this.A = 255;
    }

    /// <summary>
    /// Gets or sets the hex color.
    /// </summary>
    public string HexColor
    {
      get 
      {
          // The getter always yields nine characters, "#" plus alpha, red, green and blue as two
          // uppercase hex digits each.
          return GetHexColor();
      }

      set
      {
          // Goes through FromHex, so setting null or empty leaves the current color unchanged.
          FromHex(value);
      }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ICColor"/> class.
    /// </summary>
    /// <param name="hexColor">Hex color As 32 hex number (ARGB).</param>
    public ICColor(string hexColor)
    {
      // FromHex mutates and returns this same instance, so the copies below re-store values
      // already in place.
      this.A = 255;
      ICColor Color = FromHex(hexColor);
      this.A = Color.A;
      this.R = Color.R;
      this.G = Color.G;
      this.B = Color.B;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ICColor"/> class.
    /// </summary>
    /// <param name="color">The Drawing color.</param>
    public ICColor(Color color)
    {
      // The 255 is overwritten at once by color.A; the alpha always comes from the Drawing color.
      this.A = 255;
      this.A = color.A;
      this.R = color.R;
      this.G = color.G;
      this.B = color.B;
    }
    /// <summary>
    /// Converts a values to Color.
    /// </summary>
    /// <returns>Color.</returns>
    public Color ToColor()
    {
      return Color.FromArgb(A, R, G, B);
    }
    /// <summary>
    /// Converts Color to  8-bit values.
    /// </summary>
    /// <param name="color">Drawing color.</param>
    /// <returns><see cref="ICColor"/> object.</returns>
    public ICColor FromColor(Color color)
    {
      this.A = color.A;
      this.R = color.R;
      this.G = color.G;
      this.B = color.B;
      return this;
    }
    /// <summary>
    /// Gets 8-bit values from a 32-bit ARGB value.
    /// </summary>
    /// <param name="color">Color of type int.</param>
    /// <returns><see cref="ICColor"/> object.</returns>
    public ICColor FromARGB(int color)
    {
      // The int is read as 0xAARRGGBB, e.g. unchecked((int)0xFF336699) gives A=255, R=0x33,
      // G=0x66, B=0x99.
      Color netColor = Color.FromArgb(color);
      this.A = netColor.A;
      this.R = netColor.R;
      this.G = netColor.G;
      this.B = netColor.B;
      return this;
    }
    private string GetHexColor()
    {
      StringBuilder stringValue = new StringBuilder();
      stringValue.Append("#");
      stringValue.Append(this.A.ToString("X2"));
      stringValue.Append(this.R.ToString("X2"));
      stringValue.Append(this.G.ToString("X2"));
      stringValue.Append(this.B.ToString("X2"));
      return stringValue.ToString();
    }
    /// <summary>
    /// converts hexadecimal value to color.
    /// </summary>
    /// <param name="HexValue">HexValue</param>
    /// <returns>ICColor</returns>
    public ICColor FromHex(string HexValue)
    {
      // Null or empty input returns this with all channels untouched.
      if (!string.IsNullOrEmpty(HexValue))
      {
        if (!HexValue.StartsWith("#"))
        {
          // Bare digits are accepted: "336699" becomes "#336699" before parsing.
          HexValue = "#" + HexValue;
        }
        // Count excludes the "#". Exactly 8 digits means ARGB; any other count parses as RGB from
        // the first six digits with alpha reset to 255. Example: "#80336699" gives A=0x80, while
        // "#336699" gives A=255, R=0x33, G=0x66, B=0x99.
        int count = HexValue.Length - 1;
        var i = 1;
        this.A = 255;
        if (count == 8)
        {
          this.A = System.Convert.ToByte(HexValue.Substring(i, 2), 16);
          i = i + 2;
        }
        // Fewer than six digits make Substring throw ArgumentOutOfRangeException, and non-hex
        // pairs make Convert.ToByte throw FormatException, possibly after some channels are
        // already overwritten.
        this.R = System.Convert.ToByte(HexValue.Substring(i, 2), 16);
        i = i + 2;
        this.G = System.Convert.ToByte(HexValue.Substring(i, 2), 16);
        i = i + 2;
        this.B = System.Convert.ToByte(HexValue.Substring(i, 2), 16);
      }
      return this;
    }
  }
}
