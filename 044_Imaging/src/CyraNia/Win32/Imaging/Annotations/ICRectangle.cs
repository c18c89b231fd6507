/*
 * Holds a mutable integer rectangle. Left and Top are stored in _X and _Y, and Width and Height in
 * their own fields. No setter validates its value, so negative or zero sizes are kept as given.
 */
namespace CyraNia.Win32.Imaging.Annotations
{
    public class ICRectangle
    {
        /// <summary>
        /// Only these four values are stored, so a caller must compute right and bottom edges as
        /// Left + Width and Top + Height.
        /// </summary>
        int _X;
        int _Y;
        int _Width;
        int _Height;

        public int Left
        {
            get
            {
                return _X;
            }
            set
            {
                _X = value;
            }
        }

        public int Top
        {
            get
            {
                return _Y;
            }
            set
            {
                _Y = value;
            }
        }

        public int Width
        {
            get
            {
                return _Width;
            }
            set
            {
                _Width = value;
            }
        }

        public int Height
        {
            get
            {
                return _Height;
            }
            set
            {
                _Height = value;
            }
        }
    }
}
