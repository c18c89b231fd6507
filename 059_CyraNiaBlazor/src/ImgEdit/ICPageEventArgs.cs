/*
 * Event payload carrying one page number, stored as given with no range check.
 */
namespace CyraNia.Blazor.ImgEdit
{
    public class ICPageEventArgs : EventArgs
    {
        int pageNumber;
        public int PageNumber
        {
            get { return pageNumber; }
            set { pageNumber = value; }
        }
    }
}
