/*
 * Plain serializable value holders for layers: ICPoint and ICSize each keep two doubles, and
 * ICColor keeps four ARGB bytes. ICColor converts to and from the WPF Color struct. It also
 * converts to and from an eight-digit hex string in alpha, red, green, blue order.
 */
namespace CyraNia.Imaging.Layers
{
    using System;
    using System.Runtime.Serialization;
    using System.Windows.Media;

    [DataContract]
    public class ICPoint
    {
        private Double m_x;
        private Double m_y;

        [DataMember]
        public Double X
        {
            get
            {
                return m_x;
            }
            set
            {
                m_x = value;
            }
        }
        [DataMember]
        public Double Y
        {
            get
            {
                return m_y;
            }
            set
            {
                m_y = value;
            }
        }
    }

    [DataContract]
    public class ICSize
    {
        private Double m_Width;
        private Double m_Height;

        [DataMember]
        public Double Width
        {
            get
            {
                return m_Width;
            }
            set
            {
                m_Width = value;
            }
        }

        [DataMember]
        public Double Height
        {
            get
            {
                return m_Height;
            }
            set
            {
                m_Height = value;
            }
        }

    }

    [DataContract]
    public class ICColor
    {
        Byte _a;
        Byte _r;
        Byte _g;
        Byte _b;
        [DataMember]
        public Byte A
        {
            get { return _a; }
            set { _a = value; }
        }
        [DataMember]
        public Byte R
        {
            get { return _r; }
            set { _r = value; }
        }
        [DataMember]
        public Byte G
        {
            get { return _g; }
            set { _g = value; }
        }
        [DataMember]
        public Byte B
        {
            get { return _b; }
            set { _b = value; }
        }
        /// <summary>
        /// Copies the four channels straight into a WPF Color, so alpha carries over unchanged.
        /// </summary>
        public Color ToColor()
        {
            Color color = new Color();
            color.A = A;
            color.R = R;
            color.G = G;
            color.B = B;
            return color;
        }

        /// <summary>
        /// Overwrites all four channels and returns this same instance, so creating and filling a
        /// colour can be chained.
        /// </summary>
        public ICColor FromColor(Color color)
        {
            A = color.A;
            R = color.R;
            G = color.G;
            B = color.B;
            return this;
        }

        /// <summary>
        /// Each byte becomes two uppercase hex digits, with alpha first. For example, A 255, R 0, G
        /// 128, B 255 gives "#FF0080FF".
        /// </summary>
        public String ToHex()
        {
            System.Text.StringBuilder retVal = new System.Text.StringBuilder();
            retVal.Append('#');
            Byte aTmp = this.A;
            retVal.Append(aTmp.ToString("X2"));
            Byte rTmp = this.R;
            retVal.Append(rTmp.ToString("X2"));
            Byte gTmp = this.G;
            retVal.Append(gTmp.ToString("X2"));
            Byte bTmp = this.B;
            retVal.Append(bTmp.ToString("X2"));
            return retVal.ToString();
        }

        public void FromHex(String HexValue)
        {
            // The leading '#' is added when missing, so the fixed offsets below work for both
            // "#FF0080FF" and "FF0080FF".
            if (!HexValue.StartsWith("#"))
                HexValue = "#" + HexValue;
            String tmp;
            // Reads digit pairs at offsets 1, 3, 5 and 7, so at least eight hex digits are needed.
            // A six-digit "#RRGGBB" string throws ArgumentOutOfRangeException at the last pair,
            // after A, R and G have already been overwritten. Characters past the eighth digit are
            // ignored, a non-hex pair throws FormatException, and a null argument throws at
            // StartsWith.
            tmp = HexValue.Substring(1, 2);
            this.A = Convert.ToByte(tmp, 16);
            tmp = HexValue.Substring(3, 2);
            this.R = Convert.ToByte(tmp, 16);
            tmp = HexValue.Substring(5, 2);
            this.G = Convert.ToByte(tmp, 16);
            tmp = HexValue.Substring(7, 2);
            this.B = Convert.ToByte(tmp, 16);
        }
    }
}
