/*
 * Path painting and graphics-state contract. Every operation takes the same document and
 * security-settings pair first, then only the values it needs. Fill, stroke, clip and end take
 * nothing more, the line, miter, flatness and opacity setters add one float, and the style and
 * dash setters add a rule.
 */
namespace Pdf.Painting
{
  internal interface IPaintOperations
  {
    void FillPath(ayx.Document2 p0, ane.SecuritySettings p1);
    void StrokePath(ayx.Document2 p0, ane.SecuritySettings p1);
    void ClipPath(ayx.Document2 p0, ane.SecuritySettings p1);
    void EndPath(ayx.Document2 p0, ane.SecuritySettings p1);
    void SetLineWidth(ayx.Document2 p0, ane.SecuritySettings p1, float p2);
    void SetMiterLimit(ayx.Document2 p0, ane.SecuritySettings p1, float p2);
    void SetLineStyle(ayx.Document2 p0, ane.SecuritySettings p1, float p2, aok.Rule p3);
    void SetFlatness(ayx.Document2 p0, ane.SecuritySettings p1, float p2);
    /// <summary>
    /// Takes one more integer than SetLineStyle, between the float and the rule.
    /// </summary>
    void SetDashPattern(ayx.Document2 p0, ane.SecuritySettings p1, float p2, int p3, aok.Rule p4);
    void SetOpacity(ayx.Document2 p0, ane.SecuritySettings p1, float p2);
    /// <summary>
    /// The only operation that also takes a container and a string.
    /// </summary>
    void ShowText(ayx.Document2 p0, ane.SecuritySettings p1, aom.Container p2, string p3);
  }
}
