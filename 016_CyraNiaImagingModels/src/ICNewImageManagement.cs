/*
 * Settings for creating a new image: template number, DPI, pixel width and height, and background
 * colour, each preset to a starting value so an unset instance still describes an image.
 */
#region Usings

using System.Runtime.Serialization;
using CyraNia.Shared.Common;
using CyraNia.Utilities.Extensions;

#endregion

namespace CyraNia.Imaging.Models; 

using static IMG_CONSTANTS;

[DataContract(Name = "ICNewImageManagement", Namespace = "urn:ic.cyrania.net")]
public class ICNewImageManagement
{
    [DataMember]
    public int ImageTemplate { get; set; } = 0;

    /// <summary>
    /// Defaults to the allowed minimum from IMG_CONSTANTS; the setter itself enforces no bound.
    /// </summary>
    [DataMember]
    public int DPISize { get; set; } = MIN_DPI_ALLOWABLE;

    [DataMember]
    public int PixelWidth { get; set; } = MIN_PIXELS_ALLOWABLE;

    [DataMember]
    public int PixelHeight { get; set; } = MIN_PIXELS_ALLOWABLE;

    /// <summary>
    /// The default is stored as the string that ICWebColorParser produces for White, not as a
    /// colour value.
    /// </summary>
    [DataMember]
    public string? BackColor { get; set; } = ICWebColorParser.GetColorString(ICWebColor.White);
}
