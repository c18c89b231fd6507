using System.Windows;

/// <summary>
/// The visible bounds a selection may start in: left, top, right and bottom.
/// </summary>
internal sealed class VisibleArea
{
	private double _left;
	private double _top;
	private double _right;
	private double _bottom;

	internal VisibleArea(Point location, Size size)
	{
		_left = location.X;
		_top = location.Y;
		_right = location.X + size.Width;
		_bottom = location.Y + size.Height;
	}

	internal double Left { get { return _left; } set { _left = value; } }
	internal double Top { get { return _top; } set { _top = value; } }
	internal double Right { get { return _right; } set { _right = value; } }
	internal double Bottom { get { return _bottom; } set { _bottom = value; } }
}
