/*
 * Serializable record of one recognized word on an image page: its text, a box, a confidence
 * score, font name and size, a selection flag and its line, word and page indexes. All members but
 * Tag are DataMembers, so the record, selection state included, survives a DataContractSerializer
 * round trip. Values are stored exactly as set, with no range or consistency checks.
 */
using System.Runtime.Serialization;
using CyraNia.Blazor.Common;
using CyraNia.Blazor.Models;

namespace CyraNia.Blazor.ImgEdit
{
    [DataContract]
    public class ICImageWordItem
    {
        int x;
        [DataMember]
        public int X
        {
            get { return x; }
            set { x = value; }
        }
        int y;
        [DataMember]
        public int Y
        {
            get { return y; }
            set { y = value; }
        }
        int width;
        [DataMember]
        public int Width
        {
            get { return width; }
            set { width = value; }
        }
        int height;
        [DataMember]
        public int Height
        {
            get { return height; }
            set { height = value; }
        }

        /// <summary>
        /// The edge coordinates are stored apart from X, Y, Width and Height, and nothing derives
        /// one form from the other. Code that changes one form must update the other itself.
        /// </summary>
        int top;
        [DataMember]
        public int Top
        {
            get { return top; }
            set { top = value; }
        }
        int left;
        [DataMember]
        public int Left
        {
            get { return left; }
            set { left = value; }
        }
        int right;
        [DataMember]
        public int Right
        {
            get { return right; }
            set { right = value; }
        }
        int bottom;
        [DataMember]
        public int Bottom
        {
            get { return bottom; }
            set { bottom = value; }
        }

        int confidence;
        [DataMember]
        public int Confidence
        {
            get { return confidence; }
            set { confidence = value; }
        }

        bool isSelected;
        [DataMember]
        public bool IsSelected
        {
            get { return isSelected; }
            set { isSelected = value; }
        }

        string word;
        [DataMember]
        public string Word
        {
            get { return word; }
            set { word = value; }
        }

        double fontSize;
        [DataMember]
        public double FontSize
        {
            get { return fontSize; }
            set { fontSize = value; }
        }

        string fontName;
        [DataMember]
        public string FontName
        {
            get { return fontName; }
            set { fontName = value; }
        }

        /// <summary>
        /// The three indexes are independent ints; nothing ties PageIndex here to the PageIndex of
        /// an enclosing ICImageWordList.
        /// </summary>
        int lineIndex;
        [DataMember]
        public int LineIndex
        {
            get { return lineIndex; }
            set { lineIndex = value; }
        }
        int wordIndex;
        [DataMember]
        public int WordIndex
        {
            get { return wordIndex; }
            set { wordIndex = value; }
        }
        int pageIndex;
        [DataMember]
        public int PageIndex
        {
            get { return pageIndex; }
            set { pageIndex = value; }
        }
        /// <summary>
        /// Tag holds any caller object and has no DataMember, so DataContractSerializer leaves it
        /// out and it is null after deserialization.
        /// </summary>
        object tag;
        public object Tag
        {
            get { return tag; }
            set { tag = value; }
        }
    }
}
