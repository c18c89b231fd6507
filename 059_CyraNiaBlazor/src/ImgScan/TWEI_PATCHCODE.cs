/*
 * Numbers patch code kinds 0 to 5, so TWPCH_PATCH6 takes 4, not 6.
 */
namespace CyraNia.Blazor.ImgScan;

public enum TWEI_PATCHCODE : int
{
    TWPCH_PATCH1 = 0,
    TWPCH_PATCH2 = 1,
    TWPCH_PATCH3 = 2,
    TWPCH_PATCH4 = 3,
    TWPCH_PATCH6 = 4,
    TWPCH_PATCHT = 5,
}
