/*
 * Event payload carrying an ICImageWordList for a text selection, null until assigned.
 */
namespace CyraNia.Blazor.ImgEdit
{
    public class ICTextSelectionEventArgs : EventArgs
    {
        ICImageWordList wordList;
        public ICImageWordList WordList
        {
            get { return wordList; }
            set { wordList = value; }
        }
    }
}
