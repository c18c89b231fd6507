/// <summary>
/// Integer rectangle held as four edges rather than position plus size.
/// </summary>
internal sealed class IntQuad
{
	private int _left;
	private int _top;
	private int _right;
	private int _bottom;

	/// <summary>
	/// Built from position plus size, as the word boxes give them; the edges keep the size.
	/// </summary>
	internal IntQuad(int left, int top, int width, int height)
	{
		_left = left;
		_top = top;
		_right = left + width;
		_bottom = top + height;
	}

	/// <summary>
	/// Moving the left or top edge keeps the width or height.
	/// </summary>
	internal int Left
	{
		get { return _left; }
		set { _right = value + _right - _left; _left = value; }
	}

	internal int Top
	{
		get { return _top; }
		set { _bottom = value + _bottom - _top; _top = value; }
	}

	internal int Width
	{
		get { return _right - _left; }
		set { _right = _left + value; }
	}

	internal int Height
	{
		get { return _bottom - _top; }
		set { _bottom = _top + value; }
	}
}
