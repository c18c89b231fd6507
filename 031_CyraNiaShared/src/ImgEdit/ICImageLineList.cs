/*
 * Keeps the ordered ICImageLineItem objects that an ICImageParagraphItem holds. It exposes the
 * backing list as a serializable property, and Count, the indexer, Add, AddRange, Clear and
 * foreach all work on that same list.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.Serialization;

/*
这个类的主要作用是提供一个图片上的ICImageLineItem元素的集合
用下标索引的方式来访问结果列表中的元素
默认构造就可以使用
 */

namespace CyraNia.Shared.ImgEdit
{
	[DataContract(Namespace="urn:icm.cyrania.net", Name="ICImageLineList")]
	public class ICImageLineList
	{
		private List<ICImageLineItem> m_LineItems = new List<ICImageLineItem>();

		[DataMember]
		public List<ICImageLineItem> ICImageLineItems
		{
			get
			{
				return m_LineItems;
			}
			// The deserializer fills the list through this setter, since field initializers do not
			// run then.
			set
			{
				m_LineItems = value;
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

		public ICImageLineList()
		{
		}

		public int Count
		{
			get
			{
				return m_LineItems.Count;
			}
		}

		public ICImageLineItem this[int Index]
		{
			get
			{
				return m_LineItems[Index];
			}
		}

		public void Add(ICImageLineItem LineItem)
		{
			m_LineItems.Add(LineItem);
		}

		public void AddRange(ICImageLineList LineList)
		{
			foreach (ICImageLineItem item in LineList)
			{
				m_LineItems.Add(item);
			}
		}

		public void Clear()
		{
			m_LineItems.Clear();
		}

		/// <summary>
		/// Returns the non-generic enumerator, so foreach, including the one in AddRange, gets each
		/// element as object and casts it to the loop variable's type.
		/// </summary>
		public System.Collections.IEnumerator GetEnumerator()
		{
			return m_LineItems.GetEnumerator();
		}
	}
}
