/*
 * Describes one paragraph on an image: its position, size and edges, plus the lines it contains,
 * each of which in turn holds its words. The coordinate properties are independent plain values,
 * so callers must keep them consistent themselves.
 */
using System.Runtime.Serialization;

namespace CyraNia.Shared.ImgEdit
{
	[DataContract(Namespace="urn:icm.cyrania.net", Name="ICImageParagraphItem")]
	public class ICImageParagraphItem
	{
		private int m_x;
		private int m_y;
		private int m_Width;
		private int m_Height;
		private int m_Top;
		private int m_Left;
		private int m_Bottom;
		private int m_Right;
		/// <summary>
		/// Tag is left out of the data contract, so it lives only in memory and is lost on
		/// serialization.
		/// </summary>
		private object tag = null;
		/// <summary>
		/// Starts every paragraph with its own empty line list. After deserialization the list is
		/// whatever ImageLineList carried, because initializers are skipped.
		/// </summary>
		private ICImageLineList m_ImageLineList = new ICImageLineList();

		[DataMember]
		public int X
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
		public int Y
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

		[DataMember]
		public int Width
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
		public int Height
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

		[DataMember]
		public int Top
		{
			get
			{
				return m_Top;
			}
			set
			{
				m_Top = value;
			}
		}

		[DataMember]
		public int Left
		{
			get
			{
				return m_Left;
			}
			set
			{
				m_Left = value;
			}
		}

		[DataMember]
		public int Right
		{
			get
			{
				return m_Right;
			}
			set
			{
				m_Right = value;
			}
		}

		[DataMember]
		public int Bottom
		{
			get
			{
				return m_Bottom;
			}
			set
			{
				m_Bottom = value;
			}
		}

		public object Tag
		{
			get
			{
				return tag;  
			}
			set
			{
				tag = value;  
			}
		}

		[DataMember]
		public ICImageLineList ImageLineList
		{
			get
			{
				return m_ImageLineList;
			}
			set
			{
				m_ImageLineList = value;
			}
		}
	}
}
