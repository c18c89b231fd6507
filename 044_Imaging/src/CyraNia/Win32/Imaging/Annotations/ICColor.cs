/*
 * Keeps one color as four byte channels in Alpha, Red, Green, Blue order. It converts that color
 * to and from System.Drawing.Color and a "#AARRGGBB" hex string. It also copies the channels from,
 * and into a new copy of, the CyraNia.Imaging.Annotations.ICColor counterpart, whose channels are
 * A, R, G and B.
 */
using System;
using System.Linq;
using System.Text;
using System.Drawing;

namespace CyraNia.Win32.Imaging.Annotations
{
    public class ICColor
    {
        /// <summary>
        /// The byte type keeps every channel in 0–255, so no setter needs a range check.
        /// </summary>
        byte _A;
        byte _R;
        byte _G;
        byte _B;

        /// <summary>
        /// Gets or sets the color of Alpha.
        /// </summary>
        public byte Alpha
        {
            get
            {
                return _A;
            }
            set
            {
                _A = value;
            }
        }

        /// <summary>
        /// Gets or sets the color of Red.
        /// </summary>
        public byte Red
        {
            get
            {
                return _R;
            }
            set
            {
                _R = value;
            }
        }

        /// <summary>
        /// Gets or sets the color of Green.
        /// </summary>
        public byte Green
        {
            get
            {
                return _G;
            }
            set
            {
                _G = value;
            }
        }

        /// <summary>
        /// Gets or sets the color of Blue.
        /// </summary>
        public byte Blue
        {
            get
            {
                return _B;
            }
            set
            {
                _B = value;
            }
        }

        /// <summary>
        /// Overwrites all four channels from the CyraNia.Imaging.Annotations.ICColor counterpart,
        /// using its A, R, G and B values.
        /// </summary>
        internal void CopyFrom(CyraNia.Imaging.Annotations.ICColor c)
        {
            Alpha = c.A;
            Red = c.R;
            Green = c.G;
            Blue = c.B;
        }

        /// <summary>
        /// Builds a new counterpart object and fills its A, R, G and B from this color's channels.
        /// </summary>
        internal CyraNia.Imaging.Annotations.ICColor Clone()
        {
            CyraNia.Imaging.Annotations.ICColor color = new CyraNia.Imaging.Annotations.ICColor();
            color.A = Alpha;
            color.R = Red;
            color.G = Green;
            color.B = Blue;

            return color;
        }

        #region s_method

        /// <summary>
        /// The bytes are always within the 0–255 range that Color.FromArgb accepts, so this call
        /// cannot fail on range.
        /// </summary>
        public Color ToColor()
        {
            Color color = Color.FromArgb(Alpha, Red, Green, Blue);

            return color;
        }

        /// <summary>
        /// Overwrites this instance in place and returns it, so a call can be chained.
        /// </summary>
        public ICColor FromColor(Color color)
        {
            Alpha = color.A;
            Red = color.R;
            Green = color.G;
            Blue = color.B;

            return this;
        }

        /// <summary>
        /// Writes "#" and then two upper-case hex digits per channel, in A, R, G, B order. For
        /// example, A=255, R=16, G=0, B=171 gives "#FF1000AB".
        /// </summary>
        public string ToHex()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("#");
            sb.Append(Alpha.ToString("X2"));
            sb.Append(Red.ToString("X2"));
            sb.Append(Green.ToString("X2"));
            sb.Append(Blue.ToString("X2"));

            return sb.ToString();
        }

        /// <summary>
        /// Reads fixed offsets 1, 3, 5 and 7 and never checks the first character. A shorter string
        /// such as "#RRGGBB" throws ArgumentOutOfRangeException, and non-hex digits throw
        /// FormatException. Channels are assigned one at a time, so a failure partway leaves the
        /// earlier channels already changed. For example, "#80FF0000" gives A=128, R=255, G=0, B=0.
        /// </summary>
        public void FromHex(string HexValue)
        {
            Alpha = System.Convert.ToByte(HexValue.Substring(1, 2), 16);
            Red = System.Convert.ToByte(HexValue.Substring(3, 2), 16);
            Green = System.Convert.ToByte(HexValue.Substring(5, 2), 16);
            Blue = System.Convert.ToByte(HexValue.Substring(7, 2), 16);
        }
        #endregion
    }
}
