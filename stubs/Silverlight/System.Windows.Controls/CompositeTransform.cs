// Stand-in for Silverlight's System.Windows.Media.CompositeTransform (WPF's Transform can't be
// subclassed): the members the code sets, turned into a WPF RotateTransform where it is assigned.
namespace System.Windows.Media
{
    public sealed class CompositeTransform
    {
        public double Rotation { get; set; }

        public double CenterX { get; set; }

        public double CenterY { get; set; }

        public static implicit operator Transform(CompositeTransform transform)
        {
            return new RotateTransform(transform.Rotation, transform.CenterX, transform.CenterY);
        }
    }
}
