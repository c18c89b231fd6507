/*
 * Defines data-contract types for regions found in an image. A block item has a position, edges
 * and a list of paragraphs; a block list carries a page index, an ID and an OCR-source flag; a
 * line item has the same geometry as a block item and a list of words. The DataContract and
 * DataMember attributes fix the element names and namespace that DataContractSerializer writes and
 * expects, so renaming a contract Name breaks reading existing serialized data. Tag is the only
 * member of the item classes without DataMember, so it is left out of serialized data and comes
 * back null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using CyraNia.Imaging;

namespace CyraNia.WPF.ImgEdit
{
    [DataContract(Namespace = "urn:icm.cyrania.net", Name = "ICImageBlockItem")]
    public class ICImageBlockItem
    {
        /// <summary>
        /// X, Y, Width and Height are stored separately from Top, Left, Bottom and Right, and no
        /// setter derives one set from the other: setting Left to 10 leaves X unchanged.
        /// </summary>
        int m_x;
        int m_y;
        int m_Width;
        int m_Height;
        int m_Top;
        int m_Left;
        int m_Bottom;
        int m_Right;
        object m_Tag;
        /// <summary>
        /// DataContractSerializer creates instances without running constructors or field
        /// initializers, so if the serialized data lacks ImageParagraphList, this field stays null
        /// after deserialization.
        /// </summary>
        ICImageParagraphList m_ImageParagraphList = new ICImageParagraphList();

        #region Properties

        [DataMember]
        public int X
        {
            get
            {
                return (int)m_x;
            }
            set
            {
                m_x = (int)(value);
            }
        }

        [DataMember]
        public int Y
        {
            get
            {
                return (int)m_y;
            }
            set
            {
                m_y = (int)(value);
            }
        }

        [DataMember]
        public int Width
        {
            get
            {
                return (int)m_Width;
            }
            set
            {
                m_Width = (int)(value);
            }
        }

        [DataMember]
        public int Height
        {
            get
            {
                return (int)m_Height;
            }
            set
            {
                m_Height = (int)(value);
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
                return m_Tag;
            }
            set
            {
                m_Tag = value;
            }
        }

        [DataMember]
        public ICImageParagraphList ImageParagraphList
        {
            get
            {
                return m_ImageParagraphList;
            }
            set
            {
                m_ImageParagraphList = value;
            }
        }
        #endregion
    }

    [DataContract(Namespace = "urn:icm.cyrania.net", Name = "ICImageBlockList")]
    public class ICImageBlockList
    {
        /// <summary>
        /// Add and AddRange store references to the caller's item objects, so a change made to an
        /// item afterwards also shows through this list.
        /// </summary>
        List<ICImageBlockItem> m_BlockItems = new List<ICImageBlockItem>();

        #region Properties

        public int Count
        {
            get
            {
                return m_BlockItems.Count;
            }
        }

        /// <summary>
        /// A read-only indexer over the inner List; it throws ArgumentOutOfRangeException for an
        /// index below 0 or at or above Count.
        /// </summary>
        public ICImageBlockItem this[int Index]
        {
            get
            {
                return (ICImageBlockItem)m_BlockItems[Index];
            }
        }

        /// <summary>
        /// This is what gets serialized, not Count or the indexer. The setter swaps the whole inner
        /// list, and Count, the indexer and enumeration then reflect the new list. A null assigned
        /// here, or left by deserialization, makes Count and Add throw NullReferenceException.
        /// </summary>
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

        bool m_IsOCRSource = false;

        [DataMember]
        public bool IsOCRSource
        {
            get
            {
                return m_IsOCRSource;
            }
            set
            {
                m_IsOCRSource = value;
            }
        }

        int m_PageIndex = 0;

        [DataMember]
        public int PageIndex
        {
            get
            {
                return m_PageIndex;
            }
            set
            {
                m_PageIndex = value;
            }
        }

        int m_ID = 0;
        [DataMember]
        public int ID
        {
            get
            {
                return m_ID;
            }
            set
            {
                m_ID = value;
            }
        }


        #endregion

        #region Methods

        public void Add(ICImageBlockItem BlockItem)
        {
            this.m_BlockItems.Add(BlockItem);
        }

        /// <summary>
        /// Enumerates BlockList through its non-generic GetEnumerator and casts each element in the
        /// foreach. Passing this same list modifies the inner List during its own enumeration, and
        /// List&lt;T&gt; answers that with InvalidOperationException.
        /// </summary>
        public void AddRange(ICImageBlockList BlockList)
        {
            foreach (ICImageBlockItem item in BlockList)
            {
                this.m_BlockItems.Add(item);
            }
        }

        public void Clear()
        {
            this.m_BlockItems.Clear();
        }

        /// <summary>
        /// foreach needs only a public GetEnumerator method, so returning the inner List's
        /// enumerator is enough; the elements come out typed as object.
        /// </summary>
        public System.Collections.IEnumerator GetEnumerator()
        {
            return this.m_BlockItems.GetEnumerator();
        }

        #endregion
    }


    /// <summary>
    /// Has the same geometry and Tag layout as ICImageBlockItem, with a word list in place of the
    /// paragraph list; the two types share no base class, so code handling both has to treat them
    /// separately.
    /// </summary>
    [DataContract(Namespace = "urn:icm.cyrania.net", Name = "ICImageLineItem")]
    public class ICImageLineItem
    {
        int m_x;
        int m_y;
        int m_Width;
        int m_Height;
        int m_Top;
        int m_Left;
        int m_Bottom;
        int m_Right;
        object m_Tag;
        /// <summary>
        /// Starts empty, but like the paragraph list in ICImageBlockItem it is not re-created by
        /// DataContractSerializer and stays null when the serialized line has no word list.
        /// </summary>
        ICImageWordList m_ImageWordList = new ICImageWordList();

        #region Properties

        [DataMember]
        public int X
        {
            get
            {
                return (int)m_x;
            }
            set
            {
                m_x = (int)(value);
            }
        }

        [DataMember]
        public int Y
        {
            get
            {
                return (int)m_y;
            }
            set
            {
                m_y = (int)(value);
            }
        }

        [DataMember]
        public int Width
        {
            get
            {
                return (int)m_Width;
            }
            set
            {
                m_Width = (int)(value);
            }
        }

        [DataMember]
        public int Height
        {
            get
            {
                return (int)m_Height;
            }
            set
            {
                m_Height = (int)(value);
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
                return m_Tag;
            }
            set
            {
                m_Tag = value;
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
        #endregion
    }
}
