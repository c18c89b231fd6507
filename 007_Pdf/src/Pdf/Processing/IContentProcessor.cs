/*
 * Contract that processes a rule with a text style and returns a success flag.
 */
namespace Pdf.Processing
{
  internal interface IContentProcessor
  {
    bool Process(aok.Rule current, App.Styles.TextStyle cprops);
  }
}
