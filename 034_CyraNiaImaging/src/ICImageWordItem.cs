/*
 * Describes one word found on a page image, serialized as data members under a fixed contract name
 * and namespace. The item holds the word's text, its position and size in integer units, its font,
 * a confidence score, its line, word and page indices, and a selection flag. The box is kept
 * twice, as X, Y, Width and Height and as Top, Left, Right and Bottom. Each setter stores its
 * value alone, so nothing keeps the two forms in agreement. WordGuid and Tag are not data members,
 * so they stay with the local object and are left out when it is serialized.
 */
using System;
using System.Runtime.Serialization;
using CyraNia.Shared.Common;

namespace CyraNia.Imaging
{
    /// <summary>
    /// The explicit Namespace and Name fix the contract's wire name, so moving or renaming the
    /// class does not change how it is written or read.
    /// </summary>
    [DataContract(Namespace = "urn:icm.cyrania.net", Name = "ICImageWordItem")]
    public class ICImageWordItem
    {
        #region Private fields
        /// <summary>
        /// m_x and m_y back X and Y. They are separate fields from m_Left and m_Top, so the two can
        /// hold different values.
        /// </summary>
        private int m_x;
        private int m_y;
        private int m_Width;
        private int m_Height;
        /// <summary>
        /// The four edge fields are not derived from the position and size, so Right is not
        /// computed as Left plus Width.
        /// </summary>
        private int m_Top;
        private int m_Left;
        private int m_Bottom;
        private int m_Right;
        /// <summary>
        /// A plain int with no range check, so its scale is whatever the code that fills it uses.
        /// </summary>
        private int m_Confidence;
        private bool m_IsSelected;
        /// <summary>
        /// Word and FontName have no initializer, so they are null until set.
        /// </summary>
        private string m_Word;
        private double m_FontSize;
        private string m_FontName;
        /// <summary>
        /// All three indices default to 0, so an item that was never assigned them looks the same
        /// as the first line, word or page.
        /// </summary>
        private int m_LineIndex;
        private int m_WordIndex;
        private int m_PageIndex;
        /// <summary>
        /// Tag is not a data member, so whatever object it holds stays on this side and is absent
        /// from a serialized copy.
        /// </summary>
        private object m_Tag;
        #endregion

        #region Public properties
        [DataMember()]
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
        [DataMember()]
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
        [DataMember()]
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
        [DataMember()]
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
        [DataMember()]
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
        [DataMember()]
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
        [DataMember()]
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
        [DataMember()]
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
        [DataMember()]
        public string Word
        {
            get
            {
                return m_Word;
            }
            set
            {
                m_Word = value;
            }
        }
        [DataMember()]
        public double FontSize
        {
            get
            {
                return m_FontSize;
            }
            set
            {
                m_FontSize = value;
            }
        }
        [DataMember()]
        public string FontName
        {
            get
            {
                return m_FontName;
            }
            set
            {
                m_FontName = value;
            }
        }
        [DataMember()]
        public int LineIndex
        {
            get
            {
                return m_LineIndex;
            }
            set
            {
                m_LineIndex = value;
            }
        }
        [DataMember()]
        public int WordIndex
        {
            get
            {
                return m_WordIndex;
            }
            set
            {
                m_WordIndex = value;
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
        public int Confidence
        {
            get
            {
                return m_Confidence;
            }
            set
            {
                m_Confidence = value;
            }
        }
        /// <summary>
        /// Selection state is a data member, so a selected word stays selected in a copy read back
        /// from the contract.
        /// </summary>
        [DataMember()]
        public bool IsSelected
        {
            get
            {
                return m_IsSelected;
            }
            set
            {
                m_IsSelected = value;
            }
        }

        /// <summary>
        /// This side's identity of the word, that copies of it keep (no DataMember: local like Tag).
        /// </summary>
        public Guid WordGuid { get; } = Guid.NewGuid();

        /// <summary>
        /// Holds any caller object by reference, and this class never reads it.
        /// </summary>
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
        #endregion
    }
}
