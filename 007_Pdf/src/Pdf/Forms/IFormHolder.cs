/*
 * Contract that exposes a form dictionary, adds annotation fields, sets write-only signature flags
 * and takes a signature field.
 */
namespace Pdf.Forms
{
  internal interface IFormHolder
  {
    avl.FormDictionary AcroForm {get;}

    void AddField(avn.Annotation2 p0);

    int SigFlags {set;}

    void SetSignature(awr.FormField p0);
  }
}
