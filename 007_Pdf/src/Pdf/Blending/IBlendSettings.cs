/*
 * Contract that exposes one integer depth through a matching getter and setter.
 */
using System.Windows.Markup;

namespace Pdf.Blending
{
  internal interface IBlendSettings
  {
    int GetDepth();

    void SetDepth(int p0);
  }
}
