/// <summary>
/// Integer rectangle held as four edges rather than position plus size; fields are private with no
/// members, so nothing outside reads them.
/// </summary>
internal sealed class IntQuad
{
	private int _left;
	private int _top;
	private int _right;
	private int _bottom;
}
