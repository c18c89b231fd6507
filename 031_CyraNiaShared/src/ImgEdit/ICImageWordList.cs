/*
 * Holds the text result for one page: a list of word items, the page's plain and formatted text,
 * an OCR-source flag, a page index, a numeric ID and the page image bytes. The word list, the
 * texts, the flag, the index, the ID and the image are data contract members, so they survive
 * serialization; FormatingType is not marked and is dropped. Count, the indexer, Add, AddRange,
 * Clear and the enumerator all use whatever list ICImageWordItems currently holds, so assigning
 * that property swaps the list they act on.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CyraNia.Shared.ImgEdit
{
    [DataContract(Namespace = "urn:icm.cyrania.net", Name = "ICImageWordList")]
    public class ICImageWordList
    {
        #region Fields (8)

        /// <summary>
        /// Allocated up front so Add works on a newly built instance; assigning null through
        /// ICImageWordItems makes Count, Add and enumeration throw.
        /// </summary>
        private List<ICImageWordItem> m_WordItems = new List<ICImageWordItem>();
        private string mPageFormatedText;
        private string mPageText;
        private bool mIsOCRSource;
        private int mPageIndex;
        private int mWordListID;
        private CyraNia.Shared.Common.ICImageOCROutputType mFormatingType;
        private byte[] mImageBytes;

        #endregion Fields

        #region Constructors (1)

        public ICImageWordList()
        { }

        #endregion Constructors

        #region Properties (10)

        public int Count
        {
            get { return m_WordItems.Count; }
        }

        public ICImageWordItem this[int Index]
        {
            // An out-of-range index throws from the underlying List; there is no setter, so items
            // are replaced through ICImageWordItems.
            get { return m_WordItems[Index]; }
        }

        [DataMember]
        public List<ICImageWordItem> ICImageWordItems
        {
            get { return this.m_WordItems; } set { m_WordItems = value; }
        }

        [DataMember]
        public string ImageFormatedText
        {
            get { return this.mPageFormatedText; } set { mPageFormatedText = value; }
        }

        [DataMember]
        public string ImageText
        {
            get { return this.mPageText; } set { mPageText = value; }
        }

        [DataMember]
        public bool IsOCRSource
        {
            get { return this.mIsOCRSource; } set { mIsOCRSource = value; }
        }

        [DataMember]
        public int PageIndex
        {
            get { return this.mPageIndex; } set { mPageIndex = value; }
        }

        [DataMember]
        public int ID
        {
            get { return this.mWordListID; } set { mWordListID = value; }
        }

        public CyraNia.Shared.Common.ICImageOCROutputType FormatingType
        {
            get { return this.mFormatingType; } set { mFormatingType = value; }
        }

        [DataMember]
        public byte[] WordListImage
        {
            get { return this.mImageBytes; } set { mImageBytes = value; }
        }

        #endregion Properties

        #region Methods (4)

        // Public Methods (4) 

        public void Add(ICImageWordItem WordItem)
        {
            m_WordItems.Add(WordItem);
        }

        public void AddRange(ICImageWordList WordList)
        {
            // The public GetEnumerator lets foreach walk the other list, and each object it yields
            // is cast to ICImageWordItem. Items are appended by reference, in source order, after
            // any existing items.
            foreach (ICImageWordItem ii in WordList)
                this.m_WordItems.Add(ii);
        }

        public void Clear()
        {
            m_WordItems.Clear();
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            return this.m_WordItems.GetEnumerator();
        }

        #endregion Methods
    }
}
