using System.Windows;

/// <summary>
/// The visible bounds a selection may start in: left (bp), top (bq), right (br) and bottom (bs),
/// each read and set through a method of the same name.
/// </summary>
internal sealed class PageSelectionState
{
	private double _left;
	private double _top;
	private double _right;
	private double _bottom;

	internal PageSelectionState(Point location, Size size)
	{
		_left = location.X;
		_top = location.Y;
		_right = location.X + size.Width;
		_bottom = location.Y + size.Height;
	}

	internal double bp() { return _left; }
	internal void bp(double value) { _left = value; }
	internal double bq() { return _top; }
	internal void bq(double value) { _top = value; }
	internal double br() { return _right; }
	internal void br(double value) { _right = value; }
	internal double bs() { return _bottom; }
	internal void bs(double value) { _bottom = value; }
}
