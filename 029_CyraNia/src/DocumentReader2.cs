/// <summary>
/// Builds a Canvas from a Paint, rejecting a null Paint or one whose mode is 3 with a
/// ReaderException, copying its height and width, loading it, and only then creating the buffer and
/// graphics once the size is set.
/// </summary>
internal sealed class DocumentReader2 : Canvas {

    public DocumentReader2(Paint paint) : base((System.Uri)null) {
        if (paint == null) {
            throw new ReaderException(StringTable.Get(-1510197173));
        }
        if (paint.GetMode() == 3) {
            throw new ReaderException(StringTable.Get(-1510197137));
        }
        sourceType = 35;
        height = paint.GetHeight();
        SetHeight(height);
        width = paint.GetWidth();
        SetWidth(width);
        Load(paint);
        buffer = CreateBuffer();
        graphics = CreateGraphics();
    }
}
