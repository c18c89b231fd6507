/*
 * Contract that sets an action from a string or a token, or sets a symbol target with a token.
 */
namespace Pdf.Actions
{
  internal interface IActionWriter
  {
    void SetAction(string p0);

    void SetAction(avm.TextToken p0);

    void SetActionTarget(Pages.Symbol2 p0, avm.TextToken p1);
  }
}
