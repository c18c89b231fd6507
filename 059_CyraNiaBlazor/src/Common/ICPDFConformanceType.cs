/*
 * PDF conformance choices: NONE is 0, then implicit numbering makes PDFA1A 1 and PDFA1B 2.
 */
namespace CyraNia.Blazor.Common
{
    public enum ICPDFConformanceType
    {
        NONE = 0,
        PDFA1A,
        PDFA1B,
    }
}
