/*
 * Event payload carrying one ICPoint for a selection, stored as given.
 */
using CyraNia.Blazor.Models;

namespace CyraNia.Blazor.ImgEdit
{
    public class ICSelectionEventArgs : EventArgs
    {
        ICPoint point;
        public ICPoint Point
        {
            get { return point; }
            set { point = value; }
        }
    }
}
