namespace CyraNia.WPF.Imaging.Annotations
{
    /// <summary>
    /// The quarter turn a line container is drawn at (LineContainer keeps a full turn as none).
    /// </summary>
    internal enum RotationAngle
    {
        Degrees0,
        Degrees90,
        Degrees180,
        Degrees270,
        Degrees360
    }

    /// <summary>
    /// The outline a freehand container draws around its strokes (ShapeContainer keeps the
    /// boundary circle as none).
    /// </summary>
    internal enum ShapeSettings
    {
        None,
        BoundaryRectangle,
        BoundaryCircle
    }
}
