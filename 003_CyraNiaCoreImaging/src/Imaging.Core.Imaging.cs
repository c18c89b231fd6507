/*
 * Defines OCR, barcode and zoom zone annotations whose settings are read and written by name
 * through AnnotationPropertyStore rather than held in fields, plus plain data holders for path
 * coordinates and for image blocks. Each annotation property passes the annotation itself and a
 * fixed key string to the store, then casts the returned object to the property type.
 * ICImageBlockList collects ICImageBlockItem objects, and both are data contracts, so only members
 * marked DataMember take part in serialization. The block list guards against a null item list in
 * Count, Add, AddRange, Clear and GetEnumerator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.Serialization;
using System.Timers;
using CyraNia.Environment;
using CyraNia.Imaging;
using CyraNia.Imaging.Annotations;
using CyraNia.Utilities;
using CyraNia.Core.Imaging.Internal;

namespace CyraNia.Core.Imaging
{
	#region Zone Annotation
	/// <summary>
	/// Zone annotation carrying OCR settings and the OCR result; every property round-trips through
	/// AnnotationPropertyStore under a key equal to its own name, so the getter and setter key
	/// strings must stay identical or a set value will not be read back.
	/// </summary>
	public class ICOCRZoneAnnotation : ICZoneAnnotation
	{
		/// <summary>
		/// Construct an annotation OCR zone with defaults
		/// </summary>
		public ICOCRZoneAnnotation() { }

		/// <summary>
		/// Get or sets the annotation OCR result.
		/// </summary>
		[Description("Get or sets the annotation OCR result.")]
		[Category("ICOCRZoneAnnotation")]
		public string OCRResult
		{
			get 
			{
				return (string)AnnotationPropertyStore.GetValue(this, "OCRResult");
			}
			set 
			{
				AnnotationPropertyStore.SetValue(this, "OCRResult", value);
			}
		}

		/// <summary>
		/// Get or sets the application of the configured annotation OCR settings.
		/// </summary>
		[Description("Get or sets the application of the configured annotation OCR settings.")]
		[Category("ICOCRZoneAnnotation")]
		public bool ApplyAnnotationOCRSettings
		{
			get 
			{
				// Unboxing with (bool) requires the stored object to be a boxed bool exactly; a
				// stored int or string would throw InvalidCastException.
				return (bool)AnnotationPropertyStore.GetValue(this, "ApplyAnnotationOCRSettings");
			}
			set 
			{
				AnnotationPropertyStore.SetValue(this, "ApplyAnnotationOCRSettings", value);
			}
		}

		/// <summary>
		/// Get or sets the append annotation OCR result.
		/// </summary>
		[Description("Get or sets the append annotation OCR result.")]
		[Category("ICOCRZoneAnnotation")]
		public bool AppendData
		{
			get 
			{
				return (bool)AnnotationPropertyStore.GetValue(this, "AppendData");
			}
			set 
			{
				AnnotationPropertyStore.SetValue(this, "AppendData", value);
			}
		}

		/// <summary>
		/// Get or sets the annotation OCR language.
		/// </summary>
		[Description("Get or sets the annotation OCR language.")]
		[Category("ICOCRZoneAnnotation")]
		public ICImageOCRLanguages OCRLanguage
		{
			get 
			{
				// The enum cast accepts a boxed ICImageOCRLanguages or a boxed value of its
				// underlying integral type; any other boxed type throws InvalidCastException.
				return (ICImageOCRLanguages)AnnotationPropertyStore.GetValue(this, "OCRLanguage");
			}
			set 
			{
				AnnotationPropertyStore.SetValue(this, "OCRLanguage", value);
			}
		}

		/// <summary>
		/// Get or sets the annotation OCR type.
		/// </summary>
		[Description("Get or sets the annotation OCR type.")]
		[Category("ICOCRZoneAnnotation")]
		public ICImageOCRType OCRType
		{
			get 
			{
				return (ICImageOCRType)AnnotationPropertyStore.GetValue(this, "OCRType");
			}
			set 
			{
				AnnotationPropertyStore.SetValue(this, "OCRType", value);
			}
		}

		/// <summary>
		/// Get or sets the OCR result white characters list.
		/// </summary>
		[Description("Get or sets the OCR result white characters list.")]
		[Category("ICOCRZoneAnnotation")]
		public string WhiteList
		{
			get 
			{
				return (string)AnnotationPropertyStore.GetValue(this, "WhiteList");
			}
			set 
			{
				AnnotationPropertyStore.SetValue(this, "WhiteList", value);
			}
		}

		/// <summary>
		/// Get or sets the OCR result black characters list.
		/// </summary>
		[Description("Get or sets the OCR result black characters list.")]
		[Category("ICOCRZoneAnnotation")]
		public string BlackList
		{
			get 
			{
				return (string)AnnotationPropertyStore.GetValue(this, "BlackList");
			}
			set 
			{
				AnnotationPropertyStore.SetValue(this, "BlackList", value);
			}
		}
	}

	/// <summary>
	/// Zone annotation carrying barcode search settings and the barcode result, built the same way
	/// as the OCR zone: each property reads and writes the store under a key equal to its own name.
	/// </summary>
	public class ICBarcodeZoneAnnotation : ICZoneAnnotation
	{
		/// <summary>
		/// Construct an annotation Barcode zone with defaults
		/// </summary>
		public ICBarcodeZoneAnnotation() { }

		/// <summary>
		/// Get or sets the annotation Barcode result.
		/// </summary>
		[Description("Get or sets the annotation Barcode result.")]
		[Category("ICBarcodeZoneAnnotation")]
		public string BarcodeResult
		{
			get 
			{
				return (string)AnnotationPropertyStore.GetValue(this, "BarcodeResult");
			}
			set 
			{
				AnnotationPropertyStore.SetValue(this, "BarcodeResult", value);
			}
		}

		/// <summary>
		/// Get or sets the application of the configured annotation Barcode settings.
		/// </summary>
		[Category("ICBarcodeZoneAnnotation")]
		[Description("Get or sets the application of the configured annotation Barcode settings.")]
		public bool ApplyAnnotationBarcodeSettings
		{
			get 
			{
				return (bool)AnnotationPropertyStore.GetValue(this, "ApplyAnnotationBarcodeSettings");
			}
			set 
			{
				AnnotationPropertyStore.SetValue(this, "ApplyAnnotationBarcodeSettings", value);
			}
		}

		/// <summary>
		/// Get or sets the append annotation Barcode result.
		/// </summary>
		[Description("Get or sets the append annotation Barcode result.")]
		[Category("ICBarcodeZoneAnnotation")]
		public bool AppendData
		{
			get 
			{
				return (bool)AnnotationPropertyStore.GetValue(this, "AppendData");
			}
			set 
			{
				AnnotationPropertyStore.SetValue(this, "AppendData", value);
			}
		}

		/// <summary>
		/// Get or sets the annotation Barcode type.
		/// </summary>
		[Description("Get or sets the annotation Barcode type.")]
		[Category("ICBarcodeZoneAnnotation")]
		public ICImageBarcodeType BarcodeType
		{
			get 
			{
				return (ICImageBarcodeType)AnnotationPropertyStore.GetValue(this, "BarcodeType");
			}
			set 
			{
				AnnotationPropertyStore.SetValue(this, "BarcodeType", value);
			}
		}

		/// <summary>
		/// Get or sets the annotation Barcode orientation.
		/// </summary>
		[Description("Get or sets the annotation Barcode orientation.")]
		[Category("ICBarcodeZoneAnnotation")]
		public ICImageBarcodeOrientation BarcodeOrientation
		{
			get 
			{
				return (ICImageBarcodeOrientation)AnnotationPropertyStore.GetValue(this, "BarcodeOrientation");
			}
			set 
			{
				AnnotationPropertyStore.SetValue(this, "BarcodeOrientation", value);
			}
		}

		/// <summary>
		/// Get or sets the stop on first result.
		/// </summary>
		[Description("Get or sets the stop on first result.")]
		[Category("ICBarcodeZoneAnnotation")]
		public bool StopOnFirstResult
		{
			get 
			{
				return (bool)AnnotationPropertyStore.GetValue(this, "StopOnFirstResult");
			}
			set 
			{
				AnnotationPropertyStore.SetValue(this, "StopOnFirstResult", value);
			}
		}

		/// <summary>
		/// Get or sets the value of the barcode check digit.
		/// </summary>
		[Description("Get or sets the value of the barcode check digit.")]
		[Category("ICBarcodeZoneAnnotation")]
		public bool EnableCheckDigit
		{
			get 
			{
				return (bool)AnnotationPropertyStore.GetValue(this, "EnableCheckDigit");
			}
			set 
			{
				AnnotationPropertyStore.SetValue(this, "EnableCheckDigit", value);
			}
		}
	}

	/// <summary>
	/// Adds no members; everything it does comes from ICZoneAnnotation, and its distinct type is
	/// what sets it apart from the other zones.
	/// </summary>
	public class ICZoomToZoneAnnotation : ICZoneAnnotation
	{
		/// <summary>
		/// Construct a zoom to zone with defaults
		/// </summary>
		public ICZoomToZoneAnnotation() { }
	}
	#endregion

	#region Path Values
	/// <summary>
	/// Holds two corner points as plain ints with no validation or normalization: X1 and Y1 map to
	/// left and top, X2 and Y2 to right and bottom, and nothing forces X1 &lt;= X2 or Y1 &lt;= Y2.
	/// </summary>
	public class ICPathValues
	{
		private int left;

		private int top;

		private int right;

		private int bottom;

		public int X1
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

		public int X2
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

		public int Y1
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

		public int Y2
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

	    /// <summary>
	    /// Leaves all four coordinates at 0.
	    /// </summary>
	    public ICPathValues()
	    {
	    }

		/// <summary>
		/// Arguments come in x1, y1, x2, y2 order: new ICPathValues(10, 20, 110, 70) gives X1 10,
		/// Y1 20, X2 110, Y2 70, and a width of X2 - X1 = 100 must be computed by callers since
		/// none is stored.
		/// </summary>
		public ICPathValues(int x1, int y1, int x2, int y2)
		{
			this.left = x1;
			this.top = y1;
			this.right = x2;
			this.bottom = y2;
		}
	}
	#endregion
}

namespace CyraNia.Core.Imaging.Internal
{
	/// <summary>
	/// Lookup used by the annotation properties, addressed by the annotation object and a property
	/// name string; GetColor and SetColor give Color-typed access alongside the object-typed pair.
	/// </summary>
	internal class AnnotationPropertyStore
	{
		internal static object GetValue(CyraNia.Imaging.Annotations.ICAnnotationObject annotation, string name)
		{
			return null;
		}

		internal static void SetValue(CyraNia.Imaging.Annotations.ICAnnotationObject annotation, string name, object value)
		{
		}

        internal static System.Drawing.Color GetColor(CyraNia.Imaging.Annotations.ICAnnotationObject annotation, string name)
        {
            return System.Drawing.Color.Empty;
        }

        internal static void SetColor(CyraNia.Imaging.Annotations.ICAnnotationObject annotation, string name, System.Drawing.Color value)
        {
        }
	}
}

namespace CyraNia.Core.Imaging
{
	#region Image Block List & Item
	/// <summary>
	/// Serialized under the given contract name and namespace, so renaming the class leaves the
	/// serialized form unchanged, while changing Name or Namespace stops data written under the old
	/// values from being read.
	/// </summary>
	[DataContract(Name = "ICImageBlockList", Namespace = "urn:icm.cyrania.net")]
	public class ICImageBlockList
	{
		/// <summary>
		/// Starts empty, but can become null through the ICImageBlockItems setter or when the data
		/// contract serializer creates the object without running field initializers, hence the
		/// null checks below.
		/// </summary>
		private List<ICImageBlockItem> items = new List<ICImageBlockItem>();

		private bool isOCRSource;

		private int pageIndex;

        private int id;

		public int Count
		{
			get
			{
				// Reports 0 instead of throwing when the list is null.
				return this.items == null ? 0 : this.items.Count;
			}
		}

        /// <summary>
        /// Uses List indexing directly, so an index outside 0 to Count - 1 throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public ICImageBlockItem this[int Index]
		{
			get
			{
				return this.items[Index];
			}
		}

        /// <summary>
        /// Exposes the live list itself, not a copy, so callers that add or remove through it
        /// change this block list directly; assigning null is accepted.
        /// </summary>
        [DataMember]
		public List<ICImageBlockItem> ICImageBlockItems
		{
            get
			{
				return this.items;
			}
            set
			{
				this.items = value;
			}
        }

		[DataMember]
		public bool IsOCRSource
		{
            get
			{
				return this.isOCRSource;
			}
            set
			{
				this.isOCRSource = value;
			}
        }
		/// <summary>
		/// The list never reads or changes this value, so whatever page numbering the caller uses
		/// is kept as is.
		/// </summary>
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

		[DataMember]
		public int ID
		{
            get
			{
				return this.id;
			}
            set
			{
				this.id = value;
			}
        }

        /// <summary>
        /// Creates the list on first use if it is null; null items and duplicates are accepted, so
        /// the same object may appear twice.
        /// </summary>
        public void Add(ICImageBlockItem BlockItem)
		{
			if (this.items == null)
			{
				this.items = new List<ICImageBlockItem>();
			}
			this.items.Add(BlockItem);
		}

        /// <summary>
        /// Appends the other list's item references, not copies, so an item edited through one list
        /// changes in both; a null argument or null item list does nothing, and the source's
        /// IsOCRSource, PageIndex and ID are not merged. A list of 2 items plus a source of 3 gives
        /// Count 5.
        /// </summary>
        public void AddRange(ICImageBlockList BlockList)
		{
			if (BlockList == null || BlockList.ICImageBlockItems == null)
			{
				return;
			}
			if (this.items == null)
			{
				this.items = new List<ICImageBlockItem>();
			}
			this.items.AddRange(BlockList.ICImageBlockItems);
		}

        /// <summary>
        /// Empties the existing list instance rather than replacing it, so a list obtained earlier
        /// from ICImageBlockItems also becomes empty.
        /// </summary>
        public void Clear()
		{
			if (this.items != null)
			{
				this.items.Clear();
			}
		}

        /// <summary>
        /// The public GetEnumerator lets foreach walk the items; it is non-generic, so each element
        /// arrives as object and a typed foreach variable casts it. Adding or removing items during
        /// the loop makes the List enumerator throw InvalidOperationException.
        /// </summary>
        public IEnumerator GetEnumerator()
		{
			if (this.items == null)
			{
				this.items = new List<ICImageBlockItem>();
			}
			return this.items.GetEnumerator();
		}
	}

	/// <summary>
	/// One block's geometry and paragraphs; the X, Y, Width, Height group and the Top, Left, Right,
	/// Bottom group are separate fields, and setting one never updates the other, so Left 10 and
	/// Width 50 imply Right 60 only if the caller sets Right itself.
	/// </summary>
	[DataContract(Name = "ICImageBlockItem", Namespace = "urn:icm.cyrania.net")]
	public class ICImageBlockItem
	{
		private int x;

		private int y;

		private int width;

		private int height;

		private int top;

		private int left;

		private int right;

		private int bottom;

		private ICImageParagraphList paragraphList;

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

		/// <summary>
		/// Tag has no DataMember attribute, so the data contract does not serialize it and it comes
		/// back null after a round trip.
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

		/// <summary>
		/// Has no default; it stays null until assigned or deserialized, so readers should check it
		/// before use.
		/// </summary>
		[DataMember]
		public ICImageParagraphList ImageParagraphList
		{
            get
			{
				return this.paragraphList;
			}
            set
			{
				this.paragraphList = value;
			}
        }
	}
	#endregion
}
