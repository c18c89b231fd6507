namespace CyraNia.SL.Imaging
{
    /// <summary>
    /// The page an outline entry points to (zero-based) and the position on it.
    /// </summary>
    public class ICOutlinePage
    {
        public int PageNumber { get; set; }

        public int X { get; set; }

        public int Y { get; set; }

        public int Z { get; set; }
    }
}
