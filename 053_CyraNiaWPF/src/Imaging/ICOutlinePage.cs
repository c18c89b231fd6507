/*
 * Holds one page entry as plain mutable data: a number, a label and three integer coordinates,
 * each a get/set property over its own field.
 */
namespace CyraNia.WPF.Imaging
{
    public class ICOutlinePage
    {
        private int _pageNumber;
        private string _pageLabel;
        private int _pageX;
        private int _pageY;
        private int _pageZ;

        public int PageNumber
        {
            get { return _pageNumber; }
            set { _pageNumber = value; }
        }

        public string PageLabel
        {
            get { return _pageLabel; }
            set { _pageLabel = value; }
        }

        /// <summary>
        /// No range, unit or origin is checked here; any int that is set is returned unchanged.
        /// </summary>
        public int X
        {
            get { return _pageX; }
            set { _pageX = value; }
        }

        public int Y
        {
            get { return _pageY; }
            set { _pageY = value; }
        }

        public int Z
        {
            get { return _pageZ; }
            set { _pageZ = value; }
        }
    }
}
