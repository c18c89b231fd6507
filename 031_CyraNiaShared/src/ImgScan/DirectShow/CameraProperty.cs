namespace CyraNia.Shared.ImgScan.DirectShow
{
  /// <summary>
  /// Camera controls start at 0x1000 and image settings at 0x2000. The value 0x1006 is skipped
  /// here, while ICCameraCapabilityTypes has it as FocalLengthMM. The numbers must match
  /// ICCameraCapabilityTypes for casts between the two enums.
  /// </summary>
  public enum CameraProperty
  {
    Pan_degrees = 4096, // 0x00001000
    Tilt_degrees = 4097, // 0x00001001
    Roll_degrees = 4098, // 0x00001002
    Zoom_mm = 4099, // 0x00001003
    Exposure_lgSec = 4100, // 0x00001004
    Iris_10f = 4101, // 0x00001005
    Flash = 4103, // 0x00001007
    Brightness = 8192, // 0x00002000
    Contrast = 8193, // 0x00002001
    Hue = 8194, // 0x00002002
    Saturation = 8195, // 0x00002003
    Sharpness = 8196, // 0x00002004
    Gamma = 8197, // 0x00002005
    ColorEnable = 8198, // 0x00002006
    WhiteBalance = 8199, // 0x00002007
    BacklightCompensation = 8200, // 0x00002008
    Gain = 8201, // 0x00002009
  }
}
