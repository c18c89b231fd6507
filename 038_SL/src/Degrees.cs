/// <summary>
/// The quarter turns a layer frame can take; a full turn (_360) is stored as None.
/// </summary>
internal enum Degrees
{
	None,
	Right,
	Flipped,
	Left,
	_360
}
