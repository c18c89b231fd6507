namespace CyraNia.Blazor.ImgAnnotations
{
    /// <summary>
    /// Represents the ICPath Values .
    /// </summary>
    public class ICPathValues
    {
        /// <summary>
        /// Fields are declared x1, x2, y1, y2 but the constructor takes x1, y1, x2, y2; pass
        /// arguments in the constructor's order.
        /// </summary>
        int x1;
        int x2;
        int y1;
        int y2;
        /// <summary>
        /// Initializes a new instance of the <see cref="ICPathValues"/> class.
        /// </summary>
        public ICPathValues()
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="ICPathValues"/> class.
        /// </summary>
        /// <param name="x1">Value of the x1 coordinate.</param>
        /// <param name="y1">Value of the y1 coordinate.</param>
        /// <param name="x2">Value of the x2 coordinate.</param>
        /// <param name="y2">Value of the y2 coordinate.</param>
        public ICPathValues(int x1, int y1, int x2, int y2)
        {
            // Assigns through the properties; they only store the value, so this is equivalent to
            // setting the fields.
            X1 = x1;
            Y1 = y1;
            X2 = x2;
            Y2 = y2;
        }
        /// <summary>
        /// Get or sets the x1.
        /// </summary>
        public int X1 { get => x1; set => x1 = value; }
        /// <summary>
        /// Get or sets the x2.
        /// </summary>
        public int X2 { get => x2; set => x2 = value; }
        /// <summary>
        /// Get or sets the y1.
        /// </summary>
        public int Y1 { get => y1; set => y1 = value; }
        /// <summary>
        /// Get or sets the y2.
        /// </summary>
        public int Y2 { get => y2; set => y2 = value; }
    }
}
