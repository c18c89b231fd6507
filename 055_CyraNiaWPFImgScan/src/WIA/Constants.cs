/*
 * Defines horizontal and vertical registration values for scanned images, each enum tagged with
 * the device property ids it maps to.
 */
namespace CyraNia.WPF.ImgScan.WIA
{
    /// <summary>
    /// Horizontal registration of the scanned image.
    /// </summary>
    [WiaPropertyId(3079)]
    [WiaPropertyId(3078)]
    public enum HorizontalRegistration : int
    {
        LeftJustified = 0, 
        /// <summary>
        /// Numbered implicitly: Centered is 1, RightJustified is 2.
        /// </summary>
        Centered, 
        RightJustified
    }

    [WiaPropertyId(3080)]
    public enum VerticalRegistration : int
    {
        TopJustified = 0, 
        Centered, 
        BottomJustified
    }
}
