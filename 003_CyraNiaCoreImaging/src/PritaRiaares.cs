/*
 * Holds data records for imaging work: ICImageWordItem describes one recognized word with its box,
 * text, font, confidence and position among page, line and word, and ICComparableImage bundles
 * image bytes with an ID, fingerprint, zone and match settings. Every property simply reads or
 * writes its own backing field, so no value is checked, derived or kept in step with another.
 */
using System;
using System.ComponentModel;
using System.Security.Permissions;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;
using System.Drawing.Drawing2D;

using CyraNia.Imaging;
using CyraNia.Shared.ImgEdit;

namespace CyraNia.Core.Imaging
{
	/// <summary>
	/// The DataContract name and namespace fix how instances appear when serialized, so renaming
	/// the class leaves the serialized form unchanged while editing either string changes it.
	/// </summary>
	[DataContract(Name = "ICImageWordItem", Namespace = "urn:icm.cyrania.net")]
	public class ICImageWordItem
	{
		private int x;
		private int y;
		private int width;
		private int height;
		/// <summary>
		/// Top, Left, Right and Bottom are stored apart from X, Y, Width and Height; setting one
		/// group never updates the other, so callers that read both must fill both.
		/// </summary>
		private int top;
		private int left;
		private int right;
		private int bottom;
		private int confidence;
		private bool isSelected;
		private string word;
		private double fontSize;
		private string fontName;
		private int index;
		private int lineIndex;
		private int wordIndex;
		private int pageIndex;
		private object tag;
		[DataMember]
		public int X
		{
			get
			{
				return this.x;
			}
			set
			{
				this.x = value;
			}
		}

		[DataMember]
		public int Y
		{
			get
			{
				return this.y;
			}
			set
			{
				this.y = value;
			}
		}

		[DataMember]
		public int Width
		{
			get
			{
				return this.width;
			}
			set
			{
				this.width = value;
			}
		}

		[DataMember]
		public int Height
		{
			get
			{
				return this.height;
			}
			set
			{
				this.height = value;
			}
		}

		[DataMember]
		public int Top
		{
			get
			{
				return this.top;
			}
			set
			{
				this.top = value;
			}
		}

		[DataMember]
		public int Left
		{
			get
			{
				return this.left;
			}
			set
			{
				this.left = value;
			}
		}

		[DataMember]
		public int Right
		{
			get
			{
				return this.right;
			}
			set
			{
				this.right = value;
			}
		}

		[DataMember]
		public int Bottom
		{
			get
			{
				return this.bottom;
			}
			set
			{
				this.bottom = value;
			}
		}

		[DataMember]
		public string Word
		{
			get
			{
				return this.word;
			}
			set
			{
				this.word = value;
			}
		}

		[DataMember]
		public double FontSize
		{
			get
			{
				return this.fontSize;
			}
			set
			{
				this.fontSize = value;
			}
		}

		[DataMember]
		public string FontName
		{
			get
			{
				return this.fontName;
			}
			set
			{
				this.fontName = value;
			}
		}

		[DataMember]
		public int Index
		{
			get
			{
				return this.index;
			}
			set
			{
				this.index = value;
			}
		}

		[DataMember]
		public int LineIndex
		{
			get
			{
				return this.lineIndex;
			}
			set
			{
				this.lineIndex = value;
			}
		}

		[DataMember]
		public int WordIndex
		{
			get
			{
				return this.wordIndex;
			}
			set
			{
				this.wordIndex = value;
			}
		}

		[DataMember]
		public int PageIndex
		{
			get
			{
				return this.pageIndex;
			}
			set
			{
				this.pageIndex = value;
			}
		}

		/// <summary>
		/// Confidence accepts any int; no range is enforced here.
		/// </summary>
		[DataMember]
		public int Confidence
		{
			get
			{
				return this.confidence;
			}
			set
			{
				this.confidence = value;
			}
		}

		[DataMember]
		public bool IsSelected
		{
			get
			{
				return this.isSelected;
			}
			set
			{
				this.isSelected = value;
			}
		}

		/// <summary>
		/// Tag has no DataMember attribute, so DataContractSerializer skips it and any object
		/// attached here lives only in memory.
		/// </summary>
		public object Tag
		{
			get
			{
				return this.tag;
			}
			set
			{
				this.tag = value;
			}
		}
	}

	/// <summary>
	/// No member of this class carries DataMember, so DataContractSerializer writes none of its
	/// properties.
	/// </summary>
	[DataContract]
	public class ICComparableImage
	{
		private object parent;
		private byte[] imageSource;
		private string imageFingerPrint;
		private string imageId;
		private ICRectangle imageZone;
		private string imageText;
		private bool isVisualCompare;
		private int acceptedPercent;
		public ICComparableImage()
		{
		}

		/// <summary>
		/// EditorBrowsable Never and Browsable false hide this constructor from IntelliSense and
		/// from designers, though code can still call it.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public ICComparableImage(object parent)
		{
		}

		public ICComparableImage(byte[] ImageSource, string ImageID)
		{
		}

		public byte[] ImageSource
		{
			get
			{
				return this.imageSource;
			}
			set
			{
				this.imageSource = value;
			}
		}

		public string ImageFingerPrint
		{
			get
			{
				return this.imageFingerPrint;
			}
			set
			{
				this.imageFingerPrint = value;
			}
		}

		public string ImageID
		{
			get
			{
				return this.imageId;
			}
			set
			{
				this.imageId = value;
			}
		}

		public ICRectangle ImageZone
		{
			get
			{
				return this.imageZone;
			}
			set
			{
				this.imageZone = value;
			}
		}

		public bool IsVisualCompare
		{
			get
			{
				return this.isVisualCompare;
			}
			set
			{
				this.isVisualCompare = value;
			}
		}

		/// <summary>
		/// AcceptedPercent takes any int; nothing here limits it to 0 through 100.
		/// </summary>
		public int AcceptedPercent
		{
			get
			{
				return this.acceptedPercent;
			}
			set
			{
				this.acceptedPercent = value;
			}
		}
	}
}
