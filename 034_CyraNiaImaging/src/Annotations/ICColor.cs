/*
 * Stores a colour as four serializable ARGB bytes and converts it to and from System.Drawing.Color
 * and "#AARRGGBB" hex strings.
 */
using System;
using System.Runtime.Serialization;
using System.Drawing;

namespace CyraNia.Imaging.Annotations
{
	[DataContract]
	public class ICColor
	{
		private byte m_ColorA;
		private byte m_ColorB;
		private byte m_ColorG;
		private byte m_ColorR;

		[DataMember]
		public byte A
		{
			get { return m_ColorA; }
			set { m_ColorA = value; }
		}

		[DataMember]
		public byte R
		{
			get { return m_ColorR; }
			set { m_ColorR = value; }
		}

		[DataMember]
		public byte G
		{
			get { return m_ColorG; }
			set { m_ColorG = value; }
		}

		[DataMember]
		public byte B
		{
			get { return m_ColorB; }
			set { m_ColorB = value; }
		}

		public ICColor()
		{
		}

		public ICColor(Color color)
		{
			FromColor(color);
		}

		public Color ToColor()
		{
			return Color.FromArgb(A, R, G, B);
		}

		/// <summary>
		/// Returns this instance, so the call can be chained; the Color constructor uses it.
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
		/// Writes alpha first, as two uppercase hex digits per channel, so A=255, R=0, G=128, B=255
		/// gives "#FF0080FF".
		/// </summary>
		public string ToHex()
		{
			var result = new System.Text.StringBuilder();
			byte itemByte;

			result.Append('#');

			itemByte = A;
			result.Append(itemByte.ToString("X2"));
			itemByte = R;
			result.Append(itemByte.ToString("X2"));
			itemByte = G;
			result.Append(itemByte.ToString("X2"));
			itemByte = B;
			result.Append(itemByte.ToString("X2"));

			return result.ToString();
		}

		/// <summary>
		/// Adds a missing '#' first. Text shorter than nine characters after that makes Substring
		/// throw, and non-hex digits make Convert.ToByte throw a FormatException.
		/// </summary>
		public void FromHex(string HexValue)
		{
			if (!HexValue.StartsWith("#"))
				HexValue = "#" + HexValue;

			//eg. of format: #ff0000ff
			A = Convert.ToByte(HexValue.Substring(1, 2), 16);
			R = Convert.ToByte(HexValue.Substring(3, 2), 16);
			G = Convert.ToByte(HexValue.Substring(5, 2), 16);
			B = Convert.ToByte(HexValue.Substring(7, 2), 16);
		}
	}
}
