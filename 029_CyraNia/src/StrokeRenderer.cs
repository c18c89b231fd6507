/// <summary>
/// Draws a stroke by setting up the brush, rendering across x and width through eth, and then
/// calling tyx.
/// </summary>
internal sealed class StrokeRenderer : StrokeBase
{
    protected float thickness = 5f;

    public StrokeRenderer()
    {
    }

    public override void Draw(BrushBase brush, float x, float y, float width, float
         height, float scale)
    {
        brush.tyw();
        brush.tyg(etd);
        brush.tyd(1);
        // Passes thickness and half of it, so the default gives 5 and 2.5.
        brush.tyd(0f, thickness, thickness / 2f);
        eth(brush, x, width, scale);
        brush.tyx();
    }

    public float GetThickness()
    {
        return thickness;
    }

    public void SetThickness(float value)
    {
        thickness = value;
    }
}
