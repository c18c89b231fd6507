/*
 * Describes one text line on an image as a serializable record of its position and size, its four
 * edges and the words it contains. Each coordinate is stored as given, and nothing here keeps X,
 * Width, Left and Right consistent with one another.
 */
using System.Runtime.Serialization;

namespace CyraNia.Shared.ImgEdit
{
	[DataContract(Namespace="urn:icm.cyrania.net", Name="ICImageLineItem")]
	public class ICImageLineItem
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
		/// Tag has no DataMember, so it is not serialized and comes back null after a round trip.
		/// </summary>
		private object tag = null;
		/// <summary>
		/// Each new line starts with its own empty word list. The data contract deserializer skips
		/// field initializers, so after a round trip the list comes only from the serialized
		/// ImageWordList.
		/// </summary>
		private ICImageWordList m_ImageWordList = new ICImageWordList();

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
		public ICImageWordList ImageWordList
		{
			get
			{
				return m_ImageWordList;
			}
			set
			{
				m_ImageWordList = value;
			}
		}
	}
}
