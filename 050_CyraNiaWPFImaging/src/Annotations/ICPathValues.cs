using System;
using System.Globalization;
using System.Windows;

namespace CyraNia.WPF.Imaging.Annotations
{
    /// <summary>
    /// One point of a freehand stroke or one segment of a line-segments annotation: the start
    /// (X1, Y1) and the offset to its end (X2, Y2), in image pixels. Negative offsets mark the end
    /// of a stroke (-1) or of a drawing (-2). Serialized as the four values separated by char 1.
    /// </summary>
    public class ICPathValues
    {
        public ICPathValues()
        {
        }

        public ICPathValues(double x1, double y1, double x2, double y2)
        {
            X1 = x1;
            Y1 = y1;
            X2 = x2;
            Y2 = y2;
        }

        public double X1 { get; set; }

        public double Y1 { get; set; }

        public double X2 { get; set; }

        public double Y2 { get; set; }

        internal Point GetLocation()
        {
            return new Point(X1, Y1);
        }

        /// <summary>
        /// No close icon is made for a point: nothing in the tree shows or handles one.
        /// </summary>
        internal PathCloseIcon GetCloseIconUIElement()
        {
            return null;
        }

        /// <summary>
        /// Moves the start of the segment.
        /// </summary>
        internal void fm(bool isReadOnly, double zoom, double x, double y)
        {
            X1 = x;
            Y1 = y;
        }

        /// <summary>
        /// Sets the offset from the start to the end of the segment.
        /// </summary>
        internal void fn(bool isReadOnly, double zoom, double x, double y)
        {
            X2 = x;
            Y2 = y;
        }

        public override bool Equals(object obj)
        {
            ICPathValues other = obj as ICPathValues;
            return other != null && other.X1 == X1 && other.Y1 == Y1 && other.X2 == X2 && other.Y2 == Y2;
        }

        public override int GetHashCode()
        {
            return X1.GetHashCode() ^ Y1.GetHashCode() ^ X2.GetHashCode() ^ Y2.GetHashCode();
        }

        public override string ToString()
        {
            string separator = Convert.ToChar(1).ToString();
            return ((int)X1).ToString(CultureInfo.InvariantCulture) + separator + ((int)Y1).ToString(CultureInfo.InvariantCulture) + separator
                + ((int)X2).ToString(CultureInfo.InvariantCulture) + separator + ((int)Y2).ToString(CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// The close icon of a path point (none is made, see GetCloseIconUIElement).
    /// </summary>
    internal class PathCloseIcon
    {
        internal UIElement GetVisiblePart()
        {
            return null;
        }
    }
}
