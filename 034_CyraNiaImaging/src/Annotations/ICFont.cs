/*
 * Describes a text font (family, size and four style flags) as DataContract members and builds the
 * matching System.Drawing.Font from them. With no values set, it describes regular 11-unit Courier
 * New.
 */
using System.Runtime.Serialization;

namespace CyraNia.Imaging.Annotations
{
	[DataContract]
	public class ICFont
	{
		private bool m_IsBold;
		private bool m_IsItalic;
		private bool m_IsStrikeout;
		private bool m_IsUnderline;
		private string m_FontFamily = "Courier New";
		private double m_FontSize = 11;

		[DataMember]
		public string FontFamily
		{
			get { return m_FontFamily; }
			set { m_FontFamily = value; }
		}

		[DataMember]
		public bool IsBold
		{
			get { return m_IsBold; }
			set { m_IsBold = value; }
		}

		[DataMember]
		public bool IsItalic
		{
			get { return m_IsItalic; }
			set { m_IsItalic = value; }
		}

		[DataMember]
		public bool IsStrikeout
		{
			get { return m_IsStrikeout; }
			set { m_IsStrikeout = value; }
		}

		[DataMember]
		public bool IsUnderline
		{
			get { return m_IsUnderline; }
			set { m_IsUnderline = value; }
		}

		[DataMember]
		public double FontSize
		{
			get { return m_FontSize; }
			set { m_FontSize = value; }
		}

		/// <summary>
		/// The System.Drawing font the engine draws with: FontSize in page pixels, as the Win32
		/// annotations draw it at zoom 1.
		/// </summary>
		internal System.Drawing.Font ToFont()
		{
			// Each set flag is ORed into the style, so IsBold and IsUnderline together give Bold |
			// Underline, and no flags leave it Regular.
			System.Drawing.FontStyle style = System.Drawing.FontStyle.Regular;
			if (IsBold)
				style |= System.Drawing.FontStyle.Bold;
			if (IsItalic)
				style |= System.Drawing.FontStyle.Italic;
			if (IsStrikeout)
				style |= System.Drawing.FontStyle.Strikeout;
			if (IsUnderline)
				style |= System.Drawing.FontStyle.Underline;
			// Each call creates a new Font. Font is disposable, so the caller is responsible for
			// disposing it.
			return new System.Drawing.Font(FontFamily, (float)FontSize, style, System.Drawing.GraphicsUnit.Pixel);
		}
	}
}
