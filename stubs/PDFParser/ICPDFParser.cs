// Stand-in for the PDF parser library `CyraNia.PDFParser` (a PDFium build, not in the tree) whose version
// 058's ImageManagerService reads at start. Here the engine reads PDFs with PdfPig (and renders them with
// PDFium), so the version given is that of the PdfPig library the engine uses.
namespace CyraNia.PDFParser
{
    public static class ICPDFParser
    {
        public static string Version
        {
            get { return typeof(UglyToad.PdfPig.PdfDocument).Assembly.GetName().Version.ToString(); }
        }
    }
}
