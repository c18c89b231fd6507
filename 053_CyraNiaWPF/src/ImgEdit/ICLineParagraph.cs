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

    #region ICImageLineList class
    /// <summary>
    /// A list of ICImageLineItems.
    /// </summary>
    [DataContract(Namespace = "urn:icm.cyrania.net", Name = "ICImageLineList")]
    public class ICImageLineList
    {
        /// <summary>
        /// DataContractSerializer does not run field initializers, so if the incoming data lacks
        /// ICImageLineItems this stays null and Count, Add and the enumerator throw.
        /// </summary>
        List<ICImageLineItem> m_LineItems = new List<ICImageLineItem>();
        private bool mbIsOCRSource = false;
        private int miPageIndex = 0;
        private int miID = 0;

        /// <summary>
        /// Gets the number of elements contained in the list.
        /// </summary>
        public int Count
        {
            // Counts only the items held in ICImageLineItems, whatever IsOCRSource says.
            get{return m_LineItems.Count;}
        }

        /// <summary>
        /// Gets the element at the specified index.
        /// </summary>
        /// <param name="Index"></param>
        /// <returns>ICImageLineItem</returns>
        public ICImageLineItem this[int Index]
        {
            // Throws ArgumentOutOfRangeException for an Index below 0 or at or above Count.
            get { return m_LineItems[Index]; }
        }
        /// <summary>
        /// ImageLineItems Collection. Only valid when mbIsOCRSource = false.
        /// </summary>
        [DataMember]
        public List<ICImageLineItem> ICImageLineItems
        {
            get{ return m_LineItems; }
            // Takes the caller's list itself, so later changes made through either reference show
            // in both. Null is accepted here and breaks the other members.
            set { m_LineItems = value; }
        }
        /// <summary>
        /// Flag to check if created by OCR. False then need to create ICImageLineItems. True load from XmlLine of OCREngine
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
        /// ImageLineList ID, userd to combie WordList and LineList.
        /// </summary>
        [DataMember]
        public int ID
        {
            get { return miID; }
            set { miID = value; }
        }
        /// <summary>
        /// Appends an element onto the end of the list.
        /// </summary>
        /// <param name="LineItem"></param>
        public void Add(ICImageLineItem LineItem)
        {
            m_LineItems.Add(LineItem);
        }
        /// <summary>
        /// Appends a ICImageLineItem onto the end of the list.
        /// </summary>
        /// <param name="LineList"></param>
        public void AddRange(ICImageLineList LineList)
        {
            // foreach works on any type with a public GetEnumerator, so this class needs no
            // IEnumerable. Passing this same list throws InvalidOperationException, because the
            // list grows while it is enumerated. A null LineList throws NullReferenceException.
            foreach (ICImageLineItem ICImageLineItem in LineList)
                m_LineItems.Add(ICImageLineItem);
        }

        /// <summary>
        /// Removes all elements from the list.
        /// </summary>
        public void Clear() 
        { 
            m_LineItems.Clear(); 
        }

        /// <summary>
        /// Returns an enumerator that can iterate through the list.
        /// </summary>
        /// <returns></returns>
       public IEnumerator GetEnumerator() 
       { 
           // Non-generic, so each item comes back as object and foreach casts it to the loop type.
           return m_LineItems.GetEnumerator(); 
       }
    }
    #endregion ICImageLineList class

    #region ICImageParagraphItem class
    /// <summary>
    /// The Namespace and Name values fix the XML contract. Changing either stops earlier saved data
    /// from loading, while renaming the class alone does not.
    /// </summary>
    [DataContract(Namespace = "urn:icm.cyrania.net", Name = "ICImageParagraphItem")]
    public class ICImageParagraphItem
    {
        private int m_x = 0;
        private int m_y = 0;
        private int m_Width = 0;
        private int m_Height = 0;
        /// <summary>
        /// Left/Top/Right/Bottom are stored apart from X/Y/Width/Height and nothing keeps them in
        /// step. For example, setting X = 10 and Width = 40 leaves Right at whatever value it had,
        /// not 50.
        /// </summary>
        private int m_Top, m_Left, m_Bottom, m_Right;

        /// <summary>
        /// Null after deserialization if ImageLineList is absent from the data, since this
        /// initializer is skipped.
        /// </summary>
        ICImageLineList m_ImageLineList = new ICImageLineList();
        private object mTag;

        [DataMember]
        public int X
        {
            get { return m_x; }
            set { m_x = value; }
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

        #region 
        [DataMember]
        public int Top { get { return m_Top; } set { m_Top = value; } }
        [DataMember]
        public int Left { get { return m_Left; } set { m_Left = value; } }
        [DataMember]
        public int Right { get { return m_Right; } set { m_Right = value; } }
        [DataMember]
        public int Bottom { get { return m_Bottom; } set { m_Bottom = value; } }
        #endregion

        /// <summary>
        /// Tag has no DataMember, so it is dropped on serialization and reads back as null.
        /// </summary>
        public object Tag
        {
            get { return mTag; }
            set { mTag = value; }
        } 

        [DataMember]
        public ICImageLineList ImageLineList
        {
            get { return m_ImageLineList; }
            // Keeps the caller's instance, so the list is shared by reference and not copied.
            set { m_ImageLineList = value; }
        }

    }
    #endregion ICImageParagraphItem class
   
    #region ICImageParagraphList class
    /// <summary>
    /// A list of ICImageParagraphItem.
    /// </summary>
    [DataContract(Namespace = "urn:icm.cyrania.net", Name = "ICImageParagraphList")]
    public class ICImageParagraphList
    {
        /// <summary>
        /// DataContractSerializer does not run field initializers, so if the incoming data lacks
        /// ICImageParagraphItems this stays null and Count, Add and the enumerator throw.
        /// </summary>
        List<ICImageParagraphItem> m_ParagraphItems = new List<ICImageParagraphItem>();
        private bool mbIsOCRSource = false;
        private int miPageIndex = 0;
        private int miID = 0;

        /// <summary>
        /// Gets the number of elements contained in the list.
        /// </summary>
        public int Count
        {
            get { return m_ParagraphItems.Count; }
        }

        /// <summary>
        /// Gets the element at the specified index.
        /// </summary>
        /// <param name="Index"></param>
        /// <returns>ICImageParagraphItem</returns>
        public ICImageParagraphItem this[int Index]
        {
            // Throws ArgumentOutOfRangeException for an Index below 0 or at or above Count.
            get { return m_ParagraphItems[Index]; }
        }
        /// <summary>
        /// ParagraphItems Collection. Only valid when mbIsOCRSource = false.
        /// </summary>
        [DataMember]
        public List<ICImageParagraphItem> ICImageParagraphItems
        {
            get { return m_ParagraphItems; }
            // Takes the caller's list itself. Null is accepted here and breaks the other members.
            set { m_ParagraphItems = value; }
        }
        /// <summary>
        /// Flag to check if created by OCR. False then need to create ICImageParagraphItems. True load from XmlLine of OCREngine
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
        /// ImageParagraphList ID, userd to combie WordList and LineList.
        /// </summary>
        [DataMember]
        public int ID
        {
            get { return miID; }
            set { miID = value; }
        }
        /// <summary>
        /// Appends an element onto the end of the list.
        /// </summary>
        /// <param name="ParagraphItem"></param>
        public void Add(ICImageParagraphItem ParagraphItem)
        {
            m_ParagraphItems.Add(ParagraphItem);
        }

        /// <summary>
        /// Appends a ICImageParagraphItem onto the end of the list.
        /// </summary>
        /// <param name="ParagraphList"></param>
        public void AddRange(ICImageParagraphList ParagraphList)
        {
            // Passing this same list throws InvalidOperationException, because the list grows
            // while it is enumerated. A null ParagraphList throws NullReferenceException.
            foreach (ICImageParagraphItem ICImageParagraphItem in ParagraphList)
                m_ParagraphItems.Add(ICImageParagraphItem);
        }

        /// <summary>
        /// Removes all elements from the list.
        /// </summary>
        public void Clear()
        {
            m_ParagraphItems.Clear();
        }

        /// <summary>
        /// Returns an enumerator that can iterate through the list.
        /// </summary>
        /// <returns></returns>
        public IEnumerator GetEnumerator()
        {
            // Non-generic, so each item comes back as object and foreach casts it.
            return m_ParagraphItems.GetEnumerator();
        }
    }
    #endregion ICImageParagraphList class
}
