/*
 * Groups the words found on one page with that page's plain and formatted text, an OCR-source
 * flag, a page index and an ID, serialized under a fixed contract name. The words live in one List
 * that the ICImageWordItems property hands out directly. Changes made through that list, Add,
 * AddRange and Clear therefore all act on the same storage. GetEnumerator lets foreach walk the
 * words, and ToString joins their boxes and text into one string.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CyraNia.Imaging
{
    [DataContract(Namespace = "urn:icm.cyrania.net", Name = "ICImageWordList")]
    public class ICImageWordList
    {
        #region Private fields
        private string m_ImageFormatedText;
        private string m_ImageText;
        private bool m_IsOCRSource;
        private int m_PageIndex;
        private int m_ID;
        /// <summary>
        /// Starts empty in constructed objects. If the setter stores null, Add, Clear,
        /// GetEnumerator and ToString throw NullReferenceException.
        /// </summary>
        private List<ICImageWordItem> m_WordItems = new List<ICImageWordItem>();
        #endregion

        #region Public properties
        [DataMember()]
        public List<ICImageWordItem> ICImageWordItems
        {
            get
            {
                return m_WordItems;
            }
            set
            {
                m_WordItems = value;
            }
        }
        [DataMember()]
        public string ImageFormatedText
        {
            get
            {
                return m_ImageFormatedText;
            }
            set
            {
                m_ImageFormatedText = value;
            }
        }
        [DataMember()]
        public string ImageText
        {
            get
            {
                return m_ImageText;
            }
            set
            {
                m_ImageText = value;
            }
        }
        [DataMember()]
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
        [DataMember()]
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
        [DataMember()]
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

        #region Public methods
        public void Add(ICImageWordItem WordItem)
        {
            m_WordItems.Add(WordItem);
        }

        /// <summary>
        /// foreach reaches WordList through its public GetEnumerator and casts each object to
        /// ICImageWordItem, and items are added by reference, not copied. Passing this same
        /// non-empty list throws InvalidOperationException, because the list changes while it is
        /// being enumerated.
        /// </summary>
        public void AddRange(ICImageWordList WordList)
        {
            foreach (ICImageWordItem Item in WordList)
            {
                m_WordItems.Add(Item);
            }
        }

        public void Clear()
        {
            m_WordItems.Clear();
        }
        /// <summary>
        /// The class implements no collection interface, so only foreach's pattern lookup finds
        /// this method, and items come back typed as object.
        /// </summary>
        public System.Collections.IEnumerator GetEnumerator()
        {
            return m_WordItems.GetEnumerator();
        }

        /// <summary>
        /// Each word becomes X, Y, Width, Height and Word joined by the text from m.ba(1543426984),
        /// and words are separated by the text from m.ba(1543426843), with none after the last.
        /// Example: two words give the first word's fields, one word separator, then the second
        /// word's fields. An empty list returns string.Empty.
        /// </summary>
        public override string ToString()    
        {
            string Value = string.Empty;
            
            for (int i = 0; i < m_WordItems.Count; i++)
            {
                ICImageWordItem Word = m_WordItems[i];
                
                if (i == m_WordItems.Count - 1)
                {
                    Value = Value + Word.X.ToString() + m.ba(1543426984) + Word.Y.ToString() + m.ba(1543426984) + Word.Width.ToString()+ m.ba(1543426984) + Word.Height+ m.ba(1543426984) + Word.Word;
                }
                else
                {
                    Value = Value + Word.X.ToString() + m.ba(1543426984) + Word.Y.ToString() + m.ba(1543426984) + Word.Width.ToString() + m.ba(1543426984) + Word.Height + m.ba(1543426984) + Word.Word + m.ba(1543426843);
                }
            }
            return Value;
        }
        #endregion
    }
}
