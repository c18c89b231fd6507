/*
 * Contract that applies five float values to a behavior in one call.
 */
namespace Pdf.Transforms
{
  internal interface ITransformer
  {
    void Apply(avw.Behavior p0, float p1, float p2, float p3, float p4, float p5);
  }
}
