namespace CyraNia.Shared.Common
{
    /// <summary>
    /// The PDF/A level a PDF is saved to; NONE saves plain PDF.
    /// </summary>
    public enum ICPDFConformanceType
    {
        NONE = 0,
        PDFA1A,
        PDFA1B,
    }
}
