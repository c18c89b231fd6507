/*
 * Enumerates deskew outcomes as consecutive int codes from 0 to 3.
 */
namespace CyraNia.Blazor.ImgScan;

public enum TWEI_DESKEWSTATUS : int
{
    TWDSK_SUCCESS = 0,
    TWDSK_REPORTONLY = 1,
    TWDSK_FAIL = 2,
    TWDSK_DISABLED = 3,
}
