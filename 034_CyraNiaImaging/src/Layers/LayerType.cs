namespace CyraNia.Imaging
{
    /// <summary>
    /// The kind of a page layer, kept in ICLayerObject.LayerObjectType.
    /// </summary>
    public enum LayerType
    {
        None,
        EmbeddedImageLayer,
        WordHiliteRectangleLayer
    }
}
