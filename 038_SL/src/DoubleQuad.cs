/// <summary>
/// Stores a rectangle as four double-precision edges: left, top, right and bottom.
/// </summary>
internal sealed class DoubleQuad
{
	private double _left;
	private double _top;
	private double _right;
	private double _bottom;
}
