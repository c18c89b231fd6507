/*
 * Names device driver kinds, Twain at 0, WIA at 1, DirectShow at 2.
 */
namespace CyraNia.Shared.ImgScan
{
  public enum ICDeviceDriverType
  {
    Twain,
    WIA,
    DirectShow,
  }
}
