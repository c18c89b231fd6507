/*
 * Holds the annotation objects of one page together with page metadata (resolutions, page index
 * and a page-size string), in a form DataContract serialization can write out. Items exposes the
 * backing list directly, so serialization and callers work on the same list that the indexer,
 * Count and the add and remove methods use. GetPageSize turns the stored "width|height" string
 * into a rectangle, and Add links each added annotation back to this collection through its
 * Container property.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.Serialization;

namespace CyraNia.Imaging.Annotations
{
	[KnownType(typeof (ICAnnotationObject))]
	[DataContract]
	public class ICAnnotationObjects
	{
		private ICImageLoadPageOptions m_ImageLoadPageOptions;
		/// <summary>
		/// Both resolutions start at 72 and stay there unless a caller or deserialization sets
		/// them.
		/// </summary>
		private int m_HorizRes = 72;
		private List<ICAnnotationObject> m_InnerList = new List<ICAnnotationObject>();
		private int m_PageIndex;
		private string m_PageSize;
		private int m_VertRes = 72;
		private double m_DrawingScale;

		public ICAnnotationObjects()
		{
			m_InnerList = new List<ICAnnotationObject>();
		}

		[DataMember]
		public int HorizontalResolution
		{
			get { return m_HorizRes; }
			set { m_HorizRes = value; }
		}

		[DataMember]
		public int VerticalResolution
		{
			get { return m_VertRes; }
			set { m_VertRes = value; }
		}

		[DataMember]
		public int PageIndex
		{
			get { return m_PageIndex; }
			set { m_PageIndex = value; }
		}

		[DataMember]
		[Browsable(false)]
		public string PageSize
		{
			get { return m_PageSize; }
			set { m_PageSize = value; }
		}

		[DataMember]
		public List<ICAnnotationObject> Items
		{
			get { return m_InnerList; }
			set { m_InnerList = value; }
		}

		public ICAnnotationObject this[int index]
		{
			get { return (m_InnerList[index]); }
			set { m_InnerList[index] = value; }
		}

		public int Count
		{
			get { return m_InnerList.Count; }
		}

		internal ICImageLoadPageOptions ImageLoadPageOptions
		{
			get { return m_ImageLoadPageOptions; }
			set { m_ImageLoadPageOptions = value; }
		}

		internal double DrawingScale
		{
			get { return m_DrawingScale; }
			private set { m_DrawingScale = value; }
		}

		/// <summary>
		/// Setting Container before adding means the annotation can reach its owning collection as
		/// soon as it is in the list.
		/// </summary>
		public void Add(ICAnnotationObject value)
		{
			value.Container = this;
			m_InnerList.Add(value);
		}

		public void AddRange(ICAnnotationObject[] value)
		{
			for (int i = 0; i < value.Length; i++)
			{
				m_InnerList.Add(value[i]);
			}
		}

		/// <summary>
		/// Goes through Add for each item, so every copied annotation gets its Container set to
		/// this collection.
		/// </summary>
		public void AddRange(ICAnnotationObjects value)
		{
			for (int i = 0; i < value.Count; i++)
			{
				Add(value[i]);
			}
		}

		public void Clear()
		{
			m_InnerList.Clear();
		}

		public bool Contains(ICAnnotationObject value)
		{
			return (m_InnerList.Contains(value));
		}

		/// <summary>
		/// Returns the first annotation whose UID equals the argument under ordinal string
		/// equality, or null when none matches or the list is empty.
		/// </summary>
		public ICAnnotationObject Contains(string UID)
		{
			foreach (ICAnnotationObject item in m_InnerList)
				if (item.UID == UID)
					return item;

			return null;
		}

		public void CopyTo(ICAnnotationObject[] array, int index)
		{
			m_InnerList.CopyTo(array, index);
		}

		public int IndexOf(ICAnnotationObject value)
		{
			return (m_InnerList.IndexOf(value));
		}

		public void Insert(int index, ICAnnotationObject value)
		{
			m_InnerList.Insert(index, value);
		}

		public void Remove(ICAnnotationObject value)
		{
			m_InnerList.Remove(value);
		}

		public void RemoveAt(int index)
		{
			m_InnerList.RemoveAt(index);
		}

		/// <summary>
		/// Returns null for an empty page size, a value ending in "In", or one that does not split
		/// into exactly two parts on '|'.
		/// </summary>
		public ICRectangle GetPageSize()
		{
			var result = new ICRectangle();
			if (!string.IsNullOrEmpty(PageSize))
			{
				if (PageSize.EndsWith("In"))
					return null;

				string[] separators = PageSize.Split(Convert.ToChar("|"));
				if (separators.Length == 2)
				{
					double pt;

					// Parsing uses the invariant culture, so "612.5|792" gives Width 612 and
					// Height 792 after truncation. A part that fails to parse keeps the value a
					// new ICRectangle has.
					if (double.TryParse(separators[0], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out pt))
					{
						result.Width = (int) pt;
					}
					if (double.TryParse(separators[1], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out pt))
					{
						result.Height = (int) pt;
					}
					return result;
				}
			}
			return null;
		}
	}
}
