/*
 * Holds one word as a serializable record: its text, font, bounding box and edges, its line, word
 * and page indices, a confidence value and a selection flag. All values are stored as set, with no
 * checks or derived fields.
 */
using System.Runtime.Serialization;

namespace CyraNia.Shared.ImgEdit
{
	[DataContract(Namespace="urn:icm.cyrania.net", Name="ICImageWordItem")]
	public class ICImageWordItem
	{
		[DataMember]
		public int X
		{
			get;
			set;
		}

		[DataMember]
		public int Y
		{
			get;
			set;
		}

		[DataMember]
		public int Width
		{
			get;
			set;
		}

		[DataMember]
		public int Height
		{
			get;
			set;
		}

		[DataMember]
		public int Top
		{
			get;
			set;
		}

		[DataMember]
		public int Left
		{
			get;
			set;
		}

		[DataMember]
		public int Right
		{
			get;
			set;
		}

		[DataMember]
		public int Bottom
		{
			get;
			set;
		}

		[DataMember]
		public string Word
		{
			get;
			set;
		}

		[DataMember]
		public double FontSize
		{
			get;
			set;
		}

		[DataMember]
		public string FontName
		{
			get;
			set;
		}

		[DataMember]
		public int LineIndex
		{
			get;
			set;
		}

		[DataMember]
		public int WordIndex
		{
			get;
			set;
		}

		[DataMember]
		public int PageIndex
		{
			get;
			set;
		}

		[DataMember]
		public int Confidence { get; set; }
		[DataMember]
		public bool IsSelected { get; set; }

		/// <summary>
		/// Tag lacks DataMember, so it is not serialized and is null after deserialization.
		/// </summary>
		public object Tag { get; set; }
	}
}
