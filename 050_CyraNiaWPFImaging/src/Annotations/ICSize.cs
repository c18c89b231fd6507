namespace CyraNia.WPF.Imaging.Annotations
{
    /// <summary>
    /// A width and height in image pixels, as the annotations and their containers pass them.
    /// </summary>
    public class ICSize
    {
        public ICSize()
        {
        }

        public ICSize(double width, double height)
        {
            Width = width;
            Height = height;
        }

        public double Width { get; set; }

        public double Height { get; set; }
    }

    internal static class ICSizeExtensions
    {
        internal static ICSize ToICSize(this System.Windows.Size size)
        {
            return new ICSize(size.Width, size.Height);
        }
    }
}
