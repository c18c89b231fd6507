/*
 * Holds a rectangle as four integers, the upper-left X and Y plus Width and Height, each behind a
 * property that reads or writes its own field without checks, so negative or zero sizes are kept
 * as given.
 */
namespace CyraNia.SL.Imaging.Annotations
{
    /// <summary>
    ///  Defines a rectangle using integer values for the upper- left corner coordinate and height and width.
    /// </summary>
    public class ICRectangle
    {

        #region Variables
        /// <summary>
        /// All four fields start at zero in a new instance, since the class declares no constructor
        /// that sets them.
        /// </summary>
        private int _x;
        private int _y;
        private int _width;
        private int _height;
        #endregion

        #region Properties

        public int X
        {
            get
            {
                return this._x;
            }
            set
            {
                _x=value;
            }
        }

        public int Y
        {
            get
            {
                return this._y;
            }
            set
            {
                _y=value;
            }
        }

        public int Width
        {
            get
            {
                return this._width;
            }
            set
            {
                _width=value;
            }
        }

        public int Height
        {
            get
            {
                return this._height;
            }
            set
            {
                _height=value;
            }
        }
        #endregion
    }
}
