/*
 * Serializable per-page collection of recognized words, together with the page's plain and
 * formatted text, an image of the word list, an OCR-source flag, a page index and an ID. It wraps
 * a List<ICImageWordItem> behind Count, an indexer, Add, AddRange and Clear. Its public
 * non-generic GetEnumerator lets foreach walk it even though it implements no collection
 * interface.
 */
using System.Runtime.Serialization;
using CyraNia.Blazor.Common;

namespace CyraNia.Blazor.ImgEdit
{
    [DataContract]
    public class ICImageWordList 
    {
        List<ICImageWordItem> wordItems;
        [DataMember]
        public List<ICImageWordItem> ICImageWordItems
        {
            get { return wordItems; }
            set { wordItems = value; }
        }

        string imageFormatedText;
        [DataMember]
        public string ImageFormatedText
        {
            get { return imageFormatedText; }
            set { imageFormatedText = value; }
        }
        string imageText;
        [DataMember]
        public string ImageText
        {
            get { return imageText; }
            set { imageText = value; }
        }

        bool isOCRSource;
        [DataMember]
        public bool IsOCRSource
        {
            get { return isOCRSource; }
            set { isOCRSource = value; }
        }

        int pageIndex;
        [DataMember]
        public int PageIndex
        {
            get { return pageIndex; }
            set { pageIndex = value; }
        }

        int id;
        [DataMember]
        public int ID
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// FormatingType has no DataMember, so a DataContractSerializer round trip drops it.
        /// </summary>
        ICImageOCROutputType formatingType;
        public ICImageOCROutputType FormatingType
        {
            get { return formatingType; }
            set { formatingType = value; }
        }

        byte[] wordListImage;
        [DataMember]
        public byte[] WordListImage
        {
            get { return wordListImage; }
            set { wordListImage = value; }
        }

        /// <summary>
        /// Count, the indexer and the list methods all use wordItems directly and throw
        /// NullReferenceException if ICImageWordItems was set to null.
        /// </summary>
        public int Count
        {
            get { return wordItems.Count; }
        }

        public ICImageWordItem this[int Index]
        {
            get { return wordItems[Index]; }
        }


        public void Add(ICImageWordItem WordItem)
        {
            wordItems.Add(WordItem);
        }

        /// <summary>
        /// Appends WordList's items by reference, so both lists share the same item objects.
        /// Passing a non-empty list to itself throws InvalidOperationException, because the loop
        /// adds to the list it is enumerating.
        /// </summary>
        public void AddRange(ICImageWordList WordList)
        {
            foreach (ICImageWordItem temp in WordList)
            {
                wordItems.Add(temp);
            }
        }

        public void Clear()
        {
            wordItems.Clear();
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            return wordItems.GetEnumerator();
        }

        public ICImageWordList()
        {
            ICImageWordItems = new List<ICImageWordItem>();
        }
    }
}
