namespace CyraNia.WPF.ImgEdit
{
    using System;
    using System.Collections.Generic;
    using System.Collections;
    using System.Windows.Ink;
    using System.Windows;
    using CyraNia.Shared;
    using System.Windows.Media;
    using System.Runtime.Serialization;

    #region ICImageWordItem class
    /// <summary>
    /// The Namespace and Name values fix the XML contract. Changing either stops earlier saved data
    /// from loading.
    /// </summary>
    [DataContract(Namespace = "urn:icm.cyrania.net", Name = "ICImageWordItem")]
    public class ICImageWordItem
    {
        private int m_x = 0;
        private int m_y = 0;
        private int m_Width = 0;
        private int m_Height = 0;
        /// <summary>
        /// Left/Top/Right/Bottom are kept apart from X/Y/Width/Height, and no setter here updates
        /// one set from the other.
        /// </summary>
        private int m_Top, m_Left, m_Bottom, m_Right;

        /// <summary>
        /// Stored as given, with no range check in this class.
        /// </summary>
        private int m_Confidence = 0;
        private bool m_IsSelected = false;

        /// <summary>
        /// Null until set; Word and FontName are not given a default.
        /// </summary>
        private string msWord;
        private double mdFontSize = 0.0;
        private string msFontName;

        /// <summary>
        /// LineIndex, WordIndex and PageIndex are plain stored values. Nothing here checks them
        /// against the lists that hold this word.
        /// </summary>
        private int miLineIndex = 0;
        private int miWordIndex = 0;
        private int miPageIndex = 0;

        /// <summary>
        /// Gets or sets the X coordinate of the rectangle's upper left hand corner.
        /// </summary>
        [DataMember]
        public int X
        {
            get
            {
                return m_x;
            }
            set
            {
                m_x = value;
            }
        }

        /// <summary>
        /// Gets or sets the Y coordinate of the rectangle's upper left hand corner.
        /// </summary>
        [DataMember]
        public int Y
        {
            get
            {
                return m_y;
            }
            set
            {
                m_y = value;
            }
        }

        /// <summary>
        /// Gets or sets the width of the rectangle in pixels.
        /// </summary>
        [DataMember]
        public int Width
        {
            get
            {
                return m_Width;
            }
            set
            {
                m_Width = value;
            }
        }

        /// <summary>
        /// Gets or sets the height of the rectangle in pixels.
        /// </summary>
        [DataMember]
        public int Height
        {
            get
            {
                return m_Height;
            }
            set
            {
                m_Height = value;
            }
        }

        #region for ocr
        [DataMember]
        public int Top { get { return m_Top; } set { m_Top = value; } }
        [DataMember]
        public int Left { get { return m_Left; } set { m_Left = value; } }
        [DataMember]
        public int Right { get { return m_Right; } set { m_Right = value; } }
        [DataMember]
        public int Bottom { get { return m_Bottom; } set { m_Bottom = value; } }
        [DataMember]
        public string Word { get { return msWord; } set { msWord = value; } }
        [DataMember]
        public double FontSize { get { return mdFontSize; } set { mdFontSize = value; } }
        [DataMember]
        public string FontName { get { return msFontName; } set { msFontName = value; } }
        [DataMember]
        public int LineIndex { get { return miLineIndex; } set { miLineIndex = value; } }
        [DataMember]
        public int WordIndex { get { return miWordIndex; } set { miWordIndex = value; } }
        [DataMember]
        public int PageIndex { get { return miPageIndex; } set { miPageIndex = value; } }
        #endregion

        [DataMember]
        public int Confidence
        {
            // Any int is accepted, including negative values.
            get { return m_Confidence; }
            set { m_Confidence = value; }
        }
        /// <summary>
        /// Selection state is serialized, so a saved word reloads still selected.
        /// </summary>
        [DataMember]
        public bool IsSelected
        {
            get { return m_IsSelected; }
            set { m_IsSelected = value; }
        } 

        private object mTag;
        /// <summary>
        /// Tag has no DataMember, so it is dropped on serialization and reads back as null.
        /// </summary>
        public object Tag
        {
            get { return mTag; }
            set { mTag = value; }
        }
    }
    #endregion ICImageWordItem class

    #region ICImageWordList class
    /// <summary>
    /// A list of ICImageWordItems.
    /// </summary>
    
    [DataContract(Namespace = "urn:icm.cyrania.net", Name = "ICImageWordList")]
    public class ICImageWordList
    {
        /// <summary>
        /// DataContractSerializer does not run field initializers, so if the incoming data lacks
        /// ICImageWordItems this stays null and Count, Add and the enumerator throw.
        /// </summary>
        List<ICImageWordItem> m_WordItems = new List<ICImageWordItem>();
        private string mImageFormatedText;
        private string mImageText;
        private bool mbIsOCRSource = false;
        private int miPageIndex = 0;
        private int miID = 0;
        private byte[] mbyWordListImage;

        /// <summary>
        /// Gets the number of elements contained in the list.
        /// </summary>
        public int Count
        {
            // Counts only ICImageWordItems. ImageText and ImageFormatedText do not affect it.
            get { return m_WordItems.Count; }
        }

        /// <summary>
        /// Gets the element at the specified index.
        /// </summary>
        /// <param name="Index"></param>
        /// <returns>ICImageWordItem</returns>
        public ICImageWordItem this[int Index]
        {
            // Throws ArgumentOutOfRangeException for an Index below 0 or at or above Count.
            get { return m_WordItems[Index]; }
        }
        /// <summary>
        /// WordItems Collection. Only valid when mbIsOCRSource = false.
        /// </summary>
        [DataMember]
        public List<ICImageWordItem> ICImageWordItems
        {
            get { return m_WordItems; }
            // Takes the caller's list itself, so the list is shared and not copied. Null is
            // accepted here.
            set { m_WordItems = value; }
        }
        /// <summary>
        /// Formated text. Only valid when mbIsOCRSource = True.
        /// </summary>
        [DataMember]
        public string ImageFormatedText
        {
            get { return mImageFormatedText; }
            set { mImageFormatedText = value; }
        }
        /// <summary>
        /// Plain text. Only valid when mbIsOCRSource = True.
        /// </summary>
        [DataMember]
        public string ImageText
        {
            get { return mImageText; }
            // Kept separately from the word items, and nothing rebuilds one from the other.
            set { mImageText = value; }
        }
        /// <summary>
        /// Flag to check if created by OCR. False then need to create ICImageWordItems. True load from FormattedText and Text..
        /// </summary>
        [DataMember]
        public bool IsOCRSource
        {
            get { return mbIsOCRSource; }
            set { mbIsOCRSource = value; }
        }
        /// <summary>
        /// current Page Index used for jump in Visual Zone.
        /// </summary>
        [DataMember]
        public int PageIndex
        {
            get { return miPageIndex; }
            set { miPageIndex = value; }
        }
        /// <summary>
        /// WordListID, userd to combie WordList and LineList.
        /// </summary>
        [DataMember]
        public int ID
        {
            get { return miID; }
            set { miID = value; }
        }
        /// <summary>
        /// Word List Image
        /// </summary>
        [DataMember]
        public byte[] WordListImage
        {
            get { return mbyWordListImage; }
            // The array is stored and returned by reference, so changes to its bytes by any holder
            // show here. It is null until set.
            set { mbyWordListImage = value; }
        }
        /// <summary>
        /// Appends an element onto the end of the list.
        /// </summary>
        /// <param name="WordItem"></param>
        public void Add(ICImageWordItem WordItem)
        {
            m_WordItems.Add(WordItem);
        }

        /// <summary>
        /// Appends a ICImageWordList onto the end of the list.
        /// </summary>
        /// <param name="WordList"></param>
        public void AddRange(ICImageWordList WordList)
        {
            // Passing this same list throws InvalidOperationException, because the list grows
            // while it is enumerated. Only the items are appended; ImageText, ImageFormatedText,
            // WordListImage, PageIndex and ID of WordList are not merged.
            foreach (ICImageWordItem ICImageWordItem in WordList)
                m_WordItems.Add(ICImageWordItem);
        }

        /// <summary>
        /// Removes all elements from the list.
        /// </summary>
        public void Clear()
        {
            // Leaves the text, image, PageIndex and ID as they were.
            m_WordItems.Clear();
        }

        /// <summary>
        /// Returns an enumerator that can iterate through the list.
        /// </summary>
        /// <returns></returns>
        public IEnumerator GetEnumerator()
        {
            // Non-generic, so each item comes back as object and foreach casts it.
            return m_WordItems.GetEnumerator();
        }
    }
    #endregion ICImageWordList class
}
