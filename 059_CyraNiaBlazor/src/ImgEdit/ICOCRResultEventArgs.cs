/*
 * Event payload pairing a page position with that page's ICImageWordList; both are stored as
 * given, with no checks.
 */
namespace CyraNia.Blazor.ImgEdit
{
    public class ICOCRResultEventArgs : EventArgs
    {
        int pagePosition;
        public int PagePosition
        {
            get { return pagePosition; }
            set { pagePosition = value; }
        }
        ICImageWordList wordList;
        public ICImageWordList WordList
        {
            get { return wordList; }
            set { wordList = value; }
        }
    }
}
