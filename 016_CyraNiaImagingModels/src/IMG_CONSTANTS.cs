namespace CyraNia.Imaging.Models;

/// <summary>
/// Lower bounds of a new image: the smallest resolution the DPI sizes offer (96) and a single
/// pixel.
/// </summary>
public static class IMG_CONSTANTS
{
    public const int MIN_DPI_ALLOWABLE = 96;

    public const int MIN_PIXELS_ALLOWABLE = 1;
}
