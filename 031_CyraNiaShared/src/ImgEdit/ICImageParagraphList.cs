/*
 * Keeps the ordered ICImageParagraphItem objects at the top of the paragraph, line and word
 * hierarchy, and exposes the backing list for serialization. Count, the indexer, Add, AddRange and
 * Clear all act on that one list, while PageIndex, ID and IsOCRSource are carried for callers but
 * not used here.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.Serialization;

/*
这个类的主要作用是提供一个图片上的ICImageParagraphItem元素的集合
用下标索引的方式来访问结果列表中的元素
默认构造就可以使用
 */

namespace CyraNia.Shared.ImgEdit
{
	[DataContract(Namespace="urn:icm.cyrania.net", Name="ICImageParagraphList")]
	public class ICImageParagraphList
	{
		private List<ICImageParagraphItem> m_ParagraphItems = new List<ICImageParagraphItem>();

		[DataMember]
		public List<ICImageParagraphItem> ICImageParagraphItems
		{
			get
			{
				return m_ParagraphItems;
			}
			set
			{
				m_ParagraphItems = value;
			}
		}

        [DataMember]
        public bool IsOCRSource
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
        public int ID
        {
            get;
            set;
        }

		public ICImageParagraphList()
		{
		}

		public int Count
		{
			get
			{
				return m_ParagraphItems.Count;
			}
		}

		public ICImageParagraphItem this[int Index]
		{
			get
			{
				// Throws ArgumentOutOfRangeException for an index below zero or not below Count.
				// With no setter, items can be replaced only through the list property.
				return m_ParagraphItems[Index];
			}
		}

		public void Add(ICImageParagraphItem ParagraphItem)
		{
			m_ParagraphItems.Add(ParagraphItem);
		}

		public void AddRange(ICImageParagraphList ParagraphList)
		{
			foreach (ICImageParagraphItem item in ParagraphList)
			{
				m_ParagraphItems.Add(item);
			}
		}

		public void Clear()
		{
			m_ParagraphItems.Clear();
		}

		public System.Collections.IEnumerator GetEnumerator()
		{
			return m_ParagraphItems.GetEnumerator();
		}
	}
}
