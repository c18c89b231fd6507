/*
 * Lists capability identifiers in two consecutive ranges: 0x1000 to 0x1007 for pan, tilt, zoom,
 * exposure and similar settings, and 0x2000 to 0x2009 for picture settings such as brightness,
 * white balance and gain.
 */
namespace CyraNia.Blazor.ImgScan.DirectShow;


public enum ICCameraCapabilityTypes
{
    PanDegrees              = 0x1000,
    TiltDegrees             = 0x1001,
    RollDegrees             = 0x1002,
    ZoomMM                  = 0x1003,
    ExposureLGSEC           = 0x1004,
    Iris10F                 = 0x1005,
    FocalLengthMM           = 0x1006,
    Flash                   = 0x1007,

    Brightness              = 0x2000,
    Contrast                = 0x2001,
    Hue                     = 0x2002,
    Saturation              = 0x2003,
    Sharpness               = 0x2004,
    Gamma                   = 0x2005,
    ColorEnable             = 0x2006,
    WhiteBalance            = 0x2007,
    BackLightCompensation   = 0x2008,
    Gain                    = 0x2009
}
