using System;
using System.Runtime.Serialization;

namespace CyraNia.SL.Imaging
{
    /// <summary>
    /// Represent a Image Text's Word.
    /// </summary>
    [DataContract]
	public class ICImageWordItem
	{
        /// <summary>
        /// the Word's left
        /// </summary>
        private int m_X;

        /// <summary>
        ///the Word's top
        /// </summary>
        private int m_Y;

        /// <summary>
        /// the Word's width
        /// </summary>
        private int m_Width;

        /// <summary>
        ///the Word's height
        /// </summary>
        private int m_Height;

        /// <summary>
        /// the Word's top
        /// </summary>
        private int m_Top;

        /// <summary>
        /// the Word's left
        /// </summary>
        private int m_Left;

        /// <summary>
        /// the Word's right
        /// </summary>
        private int m_Right;
        
        /// <summary>
        /// the Word's bottom
        /// </summary>
        private int m_Bottom;      

        /// <summary>
        ///The Word
        /// </summary>
        private string m_Word;

        /// <summary>
        ///Font Size
        /// </summary>
        private double m_FontSize;

        /// <summary>
        /// Font Name
        /// </summary>
        private string m_FontName;

        /// <summary>
        /// Line Index
        /// </summary>
        private int m_LineIndex;

        /// <summary>
        /// this word's index in line
        /// </summary>
        private int m_WordIndex;

        /// <summary>
        /// word's confidence, when the image source is OCR, it represent confidence of OCR recognized text.
        /// </summary>
        private int m_Confidence;

        /// <summary>
        /// word's left
        /// </summary>
        [DataMember]
        public int X { get { return m_X; } set { m_X = value; } }

        /// <summary>
        /// word's top
        /// </summary>
        [DataMember]
        public int Y { get { return m_Y; } set { m_Y = value; } }

        /// <summary>
        /// word's width
        /// </summary>
        [DataMember]
        public int Width { get { return m_Width; } set { m_Width = value; } }

        /// <summary>
        /// word's height
        /// </summary>
        [DataMember]
        public int Height { get { return m_Height; } set { m_Height = value; } }

        /// <summary>
        /// word's top
        /// </summary>
        [DataMember]
        public int Top { get { return m_Top; } set { m_Top = value; } }

        /// <summary>
        /// word's left
        /// </summary>
        [DataMember]
        public int Left { get { return m_Left; } set { m_Left = value; } }

        /// <summary>
        /// word's right
        /// </summary>
        [DataMember]
        public int Right { get { return m_Right; } set { m_Right = value; } }

        /// <summary>
        /// word's bottom
        /// </summary>
        [DataMember]
        public int Bottom { get { return m_Bottom; } set { m_Bottom = value; } }

        /// <summary>
        /// the word
        /// </summary>
        [DataMember]
        public string Word { get { return m_Word; } set { m_Word = value; } }

        /// <summary>
        /// font size.
        /// </summary>
        [DataMember]
        public double FontSize { get { return m_FontSize; } set { m_FontSize = value; } }

        /// <summary>
        /// font name.
        /// </summary>
        [DataMember]
        public string FontName { get { return m_FontName; } set { m_FontName = value; } }

        /// <summary>
        /// line index
        /// </summary>
        [DataMember]
        public int LineIndex { get { return m_LineIndex; } set { m_LineIndex = value; } }

        /// <summary>
        /// word index
        /// </summary>
        [DataMember]
        public int WordIndex { get { return m_WordIndex; } set { m_WordIndex = value; } }

        /// <summary>
        /// confidence
        /// </summary>
        [DataMember]
        public int Confidence { get { return m_Confidence; } set { m_Confidence = value; } }

        /// <summary>
        /// The identity of the word this item was copied from.
        /// </summary>
        public Guid WordGuid { get; set; }

        /// <summary>
        /// Set on an item added to the selected words.
        /// </summary>
        public bool IsAdded { get; set; }

	}
}
