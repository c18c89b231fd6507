namespace CyraNia.Shared.ImgScan.DirectShow
{
  /// <summary>
  /// Same numbering as CameraProperty, plus FocalLengthMM at 0x1006. Keep the two enums aligned so
  /// a member can be cast from one to the other.
  /// </summary>
  public enum ICCameraCapabilityTypes
  {
    PanDegrees = 4096, // 0x00001000
    TiltDegrees = 4097, // 0x00001001
    RollDegrees = 4098, // 0x00001002
    ZoomMM = 4099, // 0x00001003
    ExposureLGSEC = 4100, // 0x00001004
    Iris10F = 4101, // 0x00001005
    FocalLengthMM = 4102, // 0x00001006
    Flash = 4103, // 0x00001007
    Brightness = 8192, // 0x00002000
    Contrast = 8193, // 0x00002001
    Hue = 8194, // 0x00002002
    Saturation = 8195, // 0x00002003
    Sharpness = 8196, // 0x00002004
    Gamma = 8197, // 0x00002005
    ColorEnable = 8198, // 0x00002006
    WhiteBalance = 8199, // 0x00002007
    BackLightCompensation = 8200, // 0x00002008
    Gain = 8201, // 0x00002009
  }
}
