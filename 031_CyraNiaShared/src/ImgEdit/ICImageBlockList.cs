/*
 * Keeps an ordered list of ICImageBlockItem objects and exposes it both as a serializable property
 * and through Count, the indexer, Add, AddRange, Clear and foreach, all of which work on that same
 * backing list. PageIndex, ID and IsOCRSource are carried along with the list but are never read
 * here.
 */
using System;
using System.Collections.Generic;
using System.Collections;

/*
这个类的主要作用是提供一个图片上的ICImageBlockItem元素的集合
相当于OCR识别后得到的大段
用下标索引的方式来访问结果列表中的元素
默认构造就可以使用
 */
using System.Runtime.Serialization;

namespace CyraNia.Shared.ImgEdit
{
	[DataContract(Namespace="urn:icm.cyrania.net", Name="ICImageBlockList")]
	public class ICImageBlockList
	{
		private List<ICImageBlockItem> m_BlockItems = new List<ICImageBlockItem>();

		[DataMember]
		public List<ICImageBlockItem> ICImageBlockItems
		{
			get
			{
				return m_BlockItems;
			}
			set
			{
				m_BlockItems = value;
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

		public ICImageBlockList()
		{
		}

		public int Count
		{
			get
			{
				return m_BlockItems.Count;
			}
		}

		public ICImageBlockItem this[int Index]
		{
			get
			{
				return m_BlockItems[Index];
			}
		}

		public void Add(ICImageBlockItem BlockItem)
		{
			m_BlockItems.Add(BlockItem);
		}

		public void AddRange(ICImageBlockList BlockList)
		{
			// Copies references, so both lists then share the same items. Passing this list to
			// itself throws, because the list is changed while it is being enumerated.
			foreach (ICImageBlockItem item in BlockList)
			{
				m_BlockItems.Add(item);
			}
		}

		public void Clear()
		{
			m_BlockItems.Clear();
		}

		public System.Collections.IEnumerator GetEnumerator()
		{
			return m_BlockItems.GetEnumerator();
		}
	}
}
