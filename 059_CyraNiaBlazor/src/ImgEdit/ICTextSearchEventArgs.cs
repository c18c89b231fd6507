/*
 * Event payload for a text search step: the page position, a SearchFinish flag and the
 * ICImageWordList for that page. All three are stored as given, with no checks between them.
 */
namespace CyraNia.Blazor.ImgEdit
{
    public class ICTextSearchEventArgs : EventArgs
    {
        int pagePosition;
        public int PagePosition
        {
            get { return pagePosition; }
            set { pagePosition = value; }
        }

        bool searchFinish;
        public bool SearchFinish
        {
            get { return searchFinish; }
            set { searchFinish = value; }
        }

        ICImageWordList wordList;
        public ICImageWordList WordList
        {
            get { return wordList; }
            set { wordList = value; }
        }
    }
}
