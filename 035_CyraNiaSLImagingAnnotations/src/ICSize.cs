namespace CyraNia.SL.Imaging.Annotations
{
    /// <summary>
    /// Stores an ordered pair of Width and Height numbers, which specify height and width.
    /// </summary>
    public class ICSize
    {
        #region Variables
        /// <summary>
        /// Both values start at 0 and any double, including negative values or NaN, is kept as
        /// given.
        /// </summary>
        private double _width;
        private double _height;
        #endregion

        #region Constructors

        public ICSize()
        {
        }

        public ICSize(double width, double height)
        {
            this._width = width;
            this._height = height;
        }
        #endregion

        #region Properties

        public double Width
        {
            get
            {
                return this._width; 
            }
            set
            {
                this._width=value;
            }
        }

        public double Height
        {
            get
            {
                return this._height; 
            }
            set
            {
                this._height=value;
            }
        }
        #endregion

        /// <summary>
        /// A selection's size (System.Windows.Size) taken as an annotation size.
        /// </summary>
        public static implicit operator ICSize(System.Windows.Size size)
        {
            return new ICSize(size.Width, size.Height);
        }

        #region Overridden Methods

        /// <summary>
        /// Uses the current culture's number format, so 1.5 by 2 gives "Width: 1.5 Height: 2" in
        /// some cultures and "Width: 1,5 Height: 2" in others.
        /// </summary>
        public override string ToString()
        {
            return "Width: " + Width.ToString() + " Height: " + Height.ToString();
        }
        #endregion
    }
}
