namespace Capture.SizeLabels;

/// <summary>
/// Where the size label stands by the selection (SizeLabelForm.Placement). Nothing in the tree sets or
/// reads it, so no placements are named.
/// </summary>
internal enum LabelPlacement
{
}
