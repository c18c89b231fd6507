using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Collections;
namespace CyraNia.SL.Imaging
{
    /// <summary>
    /// Represent a Word collection in A Image.
    /// </summary>
    [DataContract]
	public class ICImageWordList:IEnumerable 
	{
        /// <summary>
        ///  word item
        /// </summary>
        private List<ICImageWordItem> m_WordItems = new List<ICImageWordItem>();

        /// <summary>
        /// image's formated text(with tab and layout information)
        /// </summary>
        private string m_ImageFormatedText;

        /// <summary>
        ///image's text (without tab and layout information)
        /// </summary>
        private string m_ImageText;

        /// <summary>
        /// whether the image is OCR source
        /// </summary>
        private bool m_IsOCRSource;

        /// <summary>
        /// the page index this collection belong to.
        /// </summary>
        private int m_PageIndex;


        /// <summary>
        /// constructor for ICImageWordList.
        /// </summary>
        public ICImageWordList()
        {
        }

        /// <summary>
        /// Return the number of word items.
        /// </summary>
        public int Count { get { return m_WordItems.Count; } }

        /// <summary>
        /// Get a word item at specified Index
        /// </summary>
        /// <param name="Index">specified index</param>
        /// <returns> the ICImageWordItem </returns>
        public ICImageWordItem this[int Index] { get { return m_WordItems[Index]; } }

        /// <summary>
        /// Return all word items.
        /// </summary>
        [DataMember]
        public List<ICImageWordItem> ICImageWordItems { get { return m_WordItems; } set { m_WordItems = value; } }

        /// <summary>
        /// Return image's formated text(with tab and layout information)
        /// </summary>
        [DataMember]
        public string ImageFormatedText { get { return m_ImageFormatedText; } set { m_ImageFormatedText = value; } }

        /// <summary>
        ///Return image's text (without tab and layout information)
        /// </summary>
        [DataMember]
        public string ImageText { get { return m_ImageText; } set { m_ImageText = value; } }

        /// <summary>
        /// return whether the image is OCR source
        /// </summary>
        [DataMember]
        public bool IsOCRSource { get { return m_IsOCRSource; } set { m_IsOCRSource = value; } }

        /// <summary>
        /// the page index this collection belong to.
        /// </summary>
        [DataMember]
        public int PageIndex { get { return m_PageIndex; } set { m_PageIndex = value; } }

        /// <summary>
        /// Add a word item to collection.
        /// </summary>
        /// <param name="WordItem">the ICImageWordItem to be added</param>
        public void Add(ICImageWordItem WordItem) { m_WordItems.Add(WordItem); }

        /// <summary>
        /// Clear all word items.
        /// </summary>
        public void Clear() { m_WordItems.Clear(); }

        /// <summary>
        /// Get Enumerator of the collection
        /// </summary>
        /// <returns></returns>
        public IEnumerator GetEnumerator()
        {
            // This returns the live enumerator of the same list that ICImageWordItems exposes, and
            // foreach over this class yields object, not ICImageWordItem. Calling Add or Clear
            // while the enumeration is running makes the next MoveNext throw
            // InvalidOperationException. DataContract deserialization does not run the field
            // initializer. If the ICImageWordItems member is missing from the data, or the setter
            // is given null, the list is null. Then this call, Count, the indexer, Add and Clear
            // all throw NullReferenceException.
            return m_WordItems.GetEnumerator();
        }

	}
}
