/*
 * Names EXR image options as distinct single-bit values from 1 to 64, so several can be combined
 * with bitwise OR.
 */
namespace CyraNia.Blazor.Common
{
    public enum ICEXRImageFlags
    {
        EXRFLOAT = 1,
        EXRNONE = 2,
        EXRZIP = 4,
        EXRPIZ = 8,
        EXRPXR24 = 16,
        EXRB44 = 32,
        EXRLC = 64,
    }
}
