namespace CyraNia.Blazor.Common
{
    /// <summary>
    /// The values follow the TIFF PhotometricInterpretation tag codes rather than a count. 7 is not
    /// used, and LOGL and LOGLUV are 32844 and 32845.
    /// </summary>
    public enum ICImagePhotometricInterpretation
    {
        UNKNOWN = -1,
        MINISWHITE = 0, /* min value is white */
        MINISBLACK = 1, /* min value is black */
        RGB = 2, /* RGB color model */
        PALETTE = 3, /* color map indexed */
        MASK = 4, /* $holdout mask */
        SEPARATED = 5, /* !color separations */
        YCBCR = 6, /* !CCIR 601 */
        CIELAB = 8, /* !1976 CIE L*a*b* */
        ICCLAB = 9, /* ICC L*a*b* [Adobe TIFF Technote 4] */
        ITULAB = 10, /* ITU L*a*b* */
        LOGL = 32844, /* CIE Log2(L) */
        LOGLUV = 32845 /* CIE Log2(L) (u',v') */
    }
}
